/*
 * Installs the stored procedures for discount schemes and their per-group discount plans by
 * sending each CREATE PROCEDURE text to the database through
 * Helpers.DapperHelper.ExecuteSqlStatement. DropProc removes all ten procedures first, so it has
 * to run before the create methods. Each create method would fail with a "procedure already
 * exists" error if its procedure is still there. Each create method builds its script in a local
 * StringBuilder and runs it. It then records the outcome with SharedModify.PostModifyLog: status 1
 * with "Success", or status 0 with the exception message. The class holds no fields, so the
 * methods share only the database state they change.
 */
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ServiceMasterSetup
{
    /// <summary>
    /// Has no constructor logic or state; each public method stands alone and can be called in any
    /// order after DropProc.
    /// </summary>
    public class SchemeDiscountCatalogueModify
    {
        /// <summary>
        /// Clears the way for a fresh install by dropping each procedure that the create methods
        /// below define. It handles them one at a time so that a failure on one does not stop the
        /// rest.
        /// </summary>
        public void DropProc() {
            StringBuilder query = new StringBuilder();
            // The existence check matches any procedure whose name contains the text, while the
            // drop names the procedure exactly. A drop error for one name is caught below and only
            // written to the console.
            query.Append("  if exists (select name from sys.procedures  ");
            query.Append("  where (name like '%sp_DiscountNameSelect%' )  ");
            query.Append("  )  ");
            query.Append("  begin  ");
            query.Append("  drop proc sp_DiscountNameSelect   ");
            query.Append("  end  ");

            // Each drop runs in its own try so one exception does not skip the remaining drops;
            // nothing is logged through PostModifyLog here, only to the console.
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }


            // Reuses the same builder; Clear is needed because Append would otherwise add this
            // script onto the previous one and send both again.
            query.Clear();
            query.Append("  if exists (select name from sys.procedures  ");
            query.Append("  where (name like '%sp_DiscountNameInsert%' )  ");
            query.Append("  )  ");
            query.Append("  begin  ");
            query.Append("  drop proc sp_DiscountNameInsert   ");
            query.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            query.Clear();
            query.Append("  if exists (select name from sys.procedures  ");
            query.Append("  where (name like '%sp_DiscountNameUpdate%' )  ");
            query.Append("  )  ");
            query.Append("  begin  ");
            query.Append("  drop proc sp_DiscountNameUpdate   ");
            query.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            query.Clear();
            query.Append("  if exists (select name from sys.procedures  ");
            query.Append("  where (name like '%sp_SchemeDiscountReport%' )  ");
            query.Append("  )  ");
            query.Append("  begin  ");
            query.Append("  drop proc sp_SchemeDiscountReport   ");
            query.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            query.Clear();
            query.Append("  if exists (select name from sys.procedures  ");
            query.Append("  where (name like '%sp_GrpnameSelect%' )  ");
            query.Append("  )  ");
            query.Append("  begin  ");
            query.Append("  drop proc sp_GrpnameSelect   ");
            query.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            query.Clear();
            query.Append("  if exists (select name from sys.procedures  ");
            query.Append("  where (name like '%sp_DiscountPlanDetailGet%' )  ");
            query.Append("  )  ");
            query.Append("  begin  ");
            query.Append("  drop proc sp_DiscountPlanDetailGet   ");
            query.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            query.Clear();
            query.Append("  if exists (select name from sys.procedures  ");
            query.Append("  where (name like '%sp_DiscountPlanSetupAdd%' )  ");
            query.Append("  )  ");
            query.Append("  begin  ");
            query.Append("  drop proc sp_DiscountPlanSetupAdd   ");
            query.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
            query.Clear();
            query.Append("  if exists (select name from sys.procedures  ");
            query.Append("  where (name like '%sp_DiscountPlanSetupUpdate%' )  ");
            query.Append("  )  ");
            query.Append("  begin  ");
            query.Append("  drop proc sp_DiscountPlanSetupUpdate   ");
            query.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            query.Clear();
            query.Append("  if exists (select name from sys.procedures  ");
            query.Append("  where (name like '%sp_DiscountPlanSetupDelete%' )  ");
            query.Append("  )  ");
            query.Append("  begin  ");
            query.Append("  drop proc sp_DiscountPlanSetupDelete   ");
            query.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }

            query.Clear();
            query.Append("  if exists (select name from sys.procedures  ");
            query.Append("  where (name like '%sp_DiscountPlanSetupReport%' )  ");
            query.Append("  )  ");
            query.Append("  begin  ");
            query.Append("  drop proc sp_DiscountPlanSetupReport   ");
            query.Append("  end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write(" Error info:" + ex.Message);
            }
        


        }


        /// <summary>
        /// Creates sp_DiscountNameSelect, which returns discount_name rows whose name contains the
        /// search text.
        /// </summary>
        public void DiscountSelect() {
            StringBuilder query = new StringBuilder();
            // Fragments are appended with no separators, so the leading and trailing spaces inside
            // each string keep tokens apart; without them " as " and " begin " would run together
            // as "asbegin".
            query.Append(" CREATE procedure sp_DiscountNameSelect @search varchar(50)  ");
            query.Append(" as   ");
            query.Append(" begin    ");
            // With an empty @search the pattern is '%%' and every row matches. Under SQL Server's
            // default null-concatenation setting, a NULL @search makes the pattern NULL, and no
            // row matches.
            query.Append(" select * from discount_name where discount_name like '%'+@search+'%' ");
            query.Append(" end ");

            // The outcome of the create is logged with the procedure name and the endpoint list
            // that uses it. On failure, usually because the procedure still exists when DropProc
            // was skipped, status 0 carries ex.Message.
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);
                SharedModify.PostModifyLog("sp_DiscountNameSelect", 1, "Success", "api/SchemeDiscountCatalogue/DiscountNameGet,api/DiscountName", 284);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DiscountNameSelect", 0, ex.Message, "api/SchemeDiscountCatalogue/DiscountNameGet,api/DiscountName", 284);
            }




        }
        /// <summary>
        /// Creates sp_DiscountNameInsert, which adds one discount_name row inside a transaction.
        /// </summary>
        public void DiscountAdd() {
            StringBuilder query = new StringBuilder();
            query.Append(" CREATE procedure sp_DiscountNameInsert( @discount_id int,@discount_name varchar(50) ,  @status varchar(8) ,  @notify bit ,   ");
            query.Append(" @type varchar(10) , @pharmacy_disc numeric(12, 2),@min_amt numeric(12, 2),@pharmacy_amt numeric(12, 2)    )   ");
            query.Append(" as   ");
            query.Append(" begin   ");
            query.Append("  begin try  ");
            query.Append(" begin transaction  ");
            query.Append(" declare @max_discountid int ");
            // The new row's key is the current highest discount_id plus one; for example, with ids
            // 1, 2 and 5 in the table the new row gets 6.
            query.Append(" select @max_discountid= max(discount_id)+1  from discount_name  ");
            // On an empty table max() yields NULL and NULL+1 stays NULL, so isnull falls back to 1
            // for the first discount.
            query.Append(" set @max_discountid=isnull(@max_discountid,1) ");
            query.Append(" insert into discount_name (  discount_id  ,  discount_name ,  status,  notify ,  type ,  pharmacy_disc, ");
            query.Append(" minimum_amount, pharmacy_amount  )   ");
            query.Append(" values( @max_discountid  ,  @discount_name ,  @status,  @notify ,  @type ,  @pharmacy_disc ,@min_amt,@pharmacy_amt   ");
            query.Append(" )   ");
            query.Append(" commit transaction ");
            query.Append(" end try  ");
            // This catch block is shared in shape by every write procedure here. raiserror with
            // severity 16 passes the original error message back to the caller as an error, and
            // the rollback after it undoes the open transaction.
            query.Append(" begin catch  ");
            query.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            query.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            query.Append(" raiserror(@err_msg,16,1) ");
            query.Append(" rollback transaction ");
            query.Append(" end catch ");
            query.Append(" end  ");

            // Runs the create script and logs the result under the insert endpoint.
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);
                SharedModify.PostModifyLog("sp_DiscountNameInsert", 1, "Success", "api/SchemeDiscountCatalogue/Insert", 284);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DiscountNameInsert", 0, ex.Message, "api/SchemeDiscountCatalogue/Insert", 284);
            }



        }
        public void DiscountUpdate() {
            StringBuilder query = new StringBuilder();
            query.Append(" CREATE procedure sp_DiscountNameUpdate(  @discount_id int , @discount_name varchar(50) , @status varchar(8) ,  @notify bit ,   ");
            query.Append("  @type varchar(10) , @pharmacy_disc numeric(12, 2),@min_amt numeric(12, 2),@pharmacy_amt numeric(12, 2))   ");
            query.Append(" as   ");
            query.Append(" begin    ");
            query.Append("  begin try  ");
            query.Append(" begin transaction  ");
            // All seven columns are set from the parameters, so a caller must pass the current
            // value of any column it does not mean to change.
            query.Append(" update discount_name set  discount_name=@discount_name ,  status=@status,  notify =@notify,  type =@type,  pharmacy_disc =@pharmacy_disc, ");
            query.Append(" minimum_amount=@min_amt, pharmacy_amount=@pharmacy_amt ");
            // If no row has the given discount_id the update touches nothing and the transaction
            // still commits without an error.
            query.Append(" where discount_id=@discount_id   ");
            query.Append(" commit transaction ");
            query.Append(" end try  ");
            query.Append(" begin catch  ");
            query.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            query.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            query.Append(" raiserror(@err_msg,16,1) ");
            query.Append(" rollback transaction ");
            query.Append(" end catch ");
            query.Append(" end  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);
                SharedModify.PostModifyLog("sp_DiscountNameUpdate", 1, "Success", "api/SchemeDiscountCatalogue/Update,api/DiscountName/Update", 284);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DiscountNameUpdate", 0, ex.Message, "api/SchemeDiscountCatalogue/Update,api/DiscountName/Update", 284);
            }



        }
        /// <summary>
        /// Creates sp_SchemeDiscountReport, which lists every discount_plan row across all
        /// discounts with a display name for its target.
        /// </summary>
        public void DiscountReport() {
            StringBuilder query = new StringBuilder();

            query.Append("  create procedure sp_SchemeDiscountReport  ");
            query.Append("  as ");
            query.Append("  begin ");
            // grpid is read two ways depending on the discount's type. When type is 'Group', grpid
            // 4 resolves to the servgroup row with grpid 4. For any other type, it resolves to the
            // service row with servid 4 and shows servname.
            query.Append("    select a.discount_id, a.grpid, case when b.type='Group'  then c.groupname else d.servname end as groupname,  ");
            // The joins are left joins, so a plan row with no matching discount, group or service
            // still appears, with NULL in the columns that could not be joined.
            query.Append("  a.disc, b.type from discount_plan a left join discount_name b on a.discount_id=b.discount_id  left join servgroup c  ");
            query.Append("  on a.grpid=c.grpid  left join service d on a.grpid=d.servid  ");
            query.Append("  end ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);
                SharedModify.PostModifyLog("sp_SchemeDiscountReport", 1, "Success", "api/DiscountName/Report", 284);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SchemeDiscountReport", 0, ex.Message, "api/DiscountName/Report", 284);
            }

        }


        /// <summary>
        /// Creates sp_GrpnameSelect, which searches service groups by name and returns them sorted
        /// by groupname.
        /// </summary>
        public void DbClickServiceGet() {
            StringBuilder query = new StringBuilder();
            // The body has no begin/end; it runs to the end of the script, which is the end of the
            // procedure because the script holds only this statement.
            query.Append(" CREATE procedure sp_GrpnameSelect @search varchar(50) ");
            query.Append(" as   ");
            query.Append(" select * from servgroup    ");
            // The group name is upper-cased before the contains match; the search text is used as
            // passed in.
            query.Append("  where upper(groupname) like '%'+@search+'%'   ");
            query.Append("  order by groupname  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);
                SharedModify.PostModifyLog("sp_GrpnameSelect", 1, "Success", "api/billing/ServiceManagement/CashDistributionServiceGroupwise/Gropuname/Select", 284);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GrpnameSelect", 0, ex.Message, "api/billing/ServiceManagement/CashDistributionServiceGroupwise/Gropuname/Select", 284);
            }




        }
        



        /// <summary>
        /// Creates sp_DiscountPlanDetailGet, which returns one discount's plan rows with each
        /// group's name, filtered by a name search.
        /// </summary>
        public void DiscountPlanDetailGet() {
            StringBuilder query = new StringBuilder();
            query.Append("  ");
            query.Append("  CREATE procedure sp_DiscountPlanDetailGet @discount_id int,@search varchar(50)  ");
            query.Append("  as ");
            query.Append("  begin ");
            query.Append("  select a.*, b.groupname from discount_plan a left join servgroup b on a.grpid=b.grpid  ");
            // The name filter is on the joined servgroup column, so a plan row whose grpid has no
            // servgroup match has a NULL groupname, fails the like test and is left out. Rows come
            // back ordered by grpid.
            query.Append("  where a.discount_id=@discount_id and b.groupname like '%'+@search+'%' order by grpid  ");
            query.Append("  end ");
            query.Append("  ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);
                SharedModify.PostModifyLog("sp_DiscountPlanDetailGet", 1, "Success", "api/SchemeDiscountCatalogue/DiscountNameDetailGet", 284);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DiscountPlanDetailGet", 0, ex.Message, "api/SchemeDiscountCatalogue/DiscountNameDetailGet", 284);
            }



        }



        /// <summary>
        /// Creates sp_DiscountPlanSetupAdd, which inserts one discount percentage for one group
        /// under a discount.
        /// </summary>
        public void DiscountPlanDetailAdd() {
            StringBuilder query = new StringBuilder();
            query.Append(" create procedure sp_DiscountPlanSetupAdd @discount_id int , @grpid int , @disc float ");
            query.Append(" as ");
            query.Append(" begin ");
            query.Append("  begin try  ");
            query.Append(" begin transaction  ");
            // The procedure itself does no duplicate check on the discount_id and grpid pair, and
            // it does not verify that either id exists elsewhere.
            query.Append(" insert into discount_plan (discount_id, grpid, disc ) values (@discount_id, @grpid, @disc )  ");
            query.Append(" commit transaction ");
            query.Append(" end try  ");
            query.Append(" begin catch  ");
            query.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            query.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            query.Append(" raiserror(@err_msg,16,1) ");
            query.Append(" rollback transaction ");
            query.Append(" end catch ");
            query.Append(" end ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);
                SharedModify.PostModifyLog("sp_DiscountPlanSetupAdd", 1, "Success", "api/SchemeDiscountCatalogue/PlanAdd", 284);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DiscountPlanSetupAdd", 0, ex.Message, "api/SchemeDiscountCatalogue/PlanAdd", 284);
            }




        }



        public void DiscountPlanDetailUpdate() {
            StringBuilder query = new StringBuilder();
            query.Append(" CREATE procedure sp_DiscountPlanSetupUpdate @mode varchar(8),@discount_id int ,@disc float,@grpid int ");
            query.Append(" as ");
            query.Append(" begin ");
            query.Append(" begin try  ");
            query.Append(" \tbegin transaction ");
            // The mode comparisons are independent ifs. A mode other than 'ALL' or 'SINGLE'
            // matches neither, so the transaction opens and commits with no change.
            query.Append(" if @mode='ALL' ");
            query.Append(" begin ");
            // In ALL mode the delete runs first so the insert below does not sit next to the old
            // rows. Both run in one transaction, so a failing insert rolls the delete back too.
            query.Append(" delete from discount_plan where discount_id=@discount_id ");
            // One row is added per servgroup row, all with the same rate. For example, with three
            // groups and @disc 10, the discount ends up with exactly three plan rows at 10, and
            // @grpid is ignored in this mode.
            query.Append(" insert into discount_plan (discount_id, grpid, disc ) select @discount_id as discount_id, grpid, @disc as disc from servgroup  ");
            query.Append(" end ");
            query.Append(" if @mode='SINGLE' ");
            query.Append(" begin ");
            // SINGLE changes an existing row only; if the discount has no row for that group,
            // nothing is inserted and no error is raised.
            query.Append(" update discount_plan set disc=@disc where discount_id=@discount_id  and grpid=@grpid   ");
            query.Append(" end ");
            query.Append("   commit transaction ");
            query.Append(" \t end try  ");
            query.Append(" \tbegin catch  ");
            query.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            query.Append(" \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            query.Append("     raiserror(@err_msg,16,1) ");
            query.Append(" \trollback transaction ");
            query.Append(" end catch ");
            query.Append(" end ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);
                SharedModify.PostModifyLog("sp_DiscountPlanSetupUpdate", 1, "Success", "api/SchemeDiscountCatalogue/PlanUpdate", 284);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DiscountPlanSetupUpdate", 0, ex.Message, "api/SchemeDiscountCatalogue/PlanUpdate", 284);
            }




        }



        /// <summary>
        /// Creates sp_DiscountPlanSetupDelete, which removes one group's rate from one discount's
        /// plan.
        /// </summary>
        public void DiscountPlanDetailDelete() {
            StringBuilder query = new StringBuilder();
            query.Append(" CREATE procedure sp_DiscountPlanSetupDelete @discount_id int ,@grpid int ");
            query.Append(" as ");
            query.Append(" begin ");
            query.Append("  begin try  ");
            query.Append(" begin transaction  ");
            // Both keys must match; when none does, zero rows are deleted and the transaction
            // commits normally.
            query.Append(" delete from discount_plan where discount_id=@discount_id and grpid=@grpid ");
            query.Append(" commit transaction ");
            query.Append(" end try  ");
            query.Append(" begin catch  ");
            query.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            query.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            query.Append(" raiserror(@err_msg,16,1) ");
            query.Append(" rollback transaction ");
            query.Append(" end catch ");
            query.Append(" end ");

            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);
                SharedModify.PostModifyLog("sp_DiscountPlanSetupDelete", 1, "Success", "api/SchemeDiscountCatalogue/PlanDelete", 284);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DiscountPlanSetupDelete", 0, ex.Message, "api/SchemeDiscountCatalogue/PlanDelete", 284);
            }



        }



        /// <summary>
        /// Creates sp_DiscountPlanSetupReport, which lists a single discount's plan rows with the
        /// discount's name and each group's name.
        /// </summary>
        public void DiscountPlanDetailReport() {
            StringBuilder query = new StringBuilder();
            query.Append(" create procedure sp_DiscountPlanSetupReport  @discount_id int  ");
            query.Append(" as ");
            query.Append(" begin ");
            // Unlike sp_SchemeDiscountReport, grpid is joined only to servgroup here, so a row
            // whose grpid refers to a service gets a NULL groupname unless a group shares that id.
            query.Append("  select b.discount_name,  a.discount_id, a.grpid, c.groupname, a.disc  from discount_plan a  ");
            query.Append("  left join discount_name b on a.discount_id=b.discount_id   ");
            // The filter on a.discount_id applies to the plan table, so an unknown discount_id
            // returns an empty result rather than an error.
            query.Append("  left join servgroup c on a.grpid=c.grpid  where a.discount_id=@discount_id ");
            query.Append(" end ");

            // Runs the create script and logs the result under the plan report endpoint; this is
            // the last procedure the class installs.
            try
            {
                Helpers.DapperHelper.ExecuteSqlStatement(query.ToString(), null);
                SharedModify.PostModifyLog("sp_DiscountPlanSetupReport", 1, "Success", "api/SchemeDiscountCatalogue/PlanReport", 284);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DiscountPlanSetupReport", 0, ex.Message, "api/SchemeDiscountCatalogue/PlanReport", 284);
            }


        }


    }
}
