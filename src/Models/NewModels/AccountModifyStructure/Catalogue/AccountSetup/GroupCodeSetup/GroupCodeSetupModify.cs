/*
 * Installs the group-code stored procedures for the GR_CODE table: insert, update, delete, a text
 * search, a listing joined to sub_type, and a per-group account report. DropProc first removes any
 * existing copies of all six, since CREATE PROCEDURE fails while the name is taken. Each other
 * method builds one script in a StringBuilder and sends it through
 * DapperHelper.ExecuteSqlStatement. The create methods log their outcome through
 * SharedModify.PostModifyLog with 1 and "Success" or 0 and the exception message. Nothing is
 * rethrown, so a failed create shows up only in that log and on the console.
 */
namespace belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.GroupCodeSetup
{
    using belmedor.api.Belmedor.Helpers;
    using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
    using System;
    using System.Linq;
    using System.Text;


    public class GroupCodeSetupModify
    {
        /// <summary>
        /// Runs six independent drop batches, one per procedure, each guarded by an exists check on
        /// sys.procedures and wrapped in its own try, so one failure does not stop the rest. The
        /// LIKE pattern matches any name containing the text, so a partial name match is enough to
        /// let the drop statement run. Failures here go only to the console, not to the modify log.
        /// </summary>
        public void DropProc()
        {
              StringBuilder Querymain = new StringBuilder();

            Querymain.Append(" if exists (select name from sys.procedures ");
            Querymain.Append(" where (name like '%sp_gr_codeInsert%' ) ");
            Querymain.Append(" ) ");
           Querymain.Append(" begin ");
            Querymain.Append(" drop proc sp_gr_codeInsert   ");
            Querymain.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }



            // Clear resets the shared builder before each new batch; leaving it out would send the
            // previous script glued to the next one.
            Querymain.Clear();
            Querymain.Append(" if exists (select name from sys.procedures ");
            Querymain.Append(" where (name like '%sp_gr_codeUpdate%' ) ");
            Querymain.Append(" ) ");
            Querymain.Append(" begin ");
            Querymain.Append(" drop proc sp_gr_codeUpdate   ");
            Querymain.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }





            Querymain.Clear();
            Querymain.Append(" if exists (select name from sys.procedures ");
            Querymain.Append(" where (name like '%sp_gr_code_Select%' ) ");
            Querymain.Append(" ) ");
            Querymain.Append(" begin ");
            Querymain.Append(" drop proc sp_gr_code_Select   ");
            Querymain.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }



            Querymain.Clear();
            Querymain.Append(" if exists (select name from sys.procedures ");
            Querymain.Append(" where (name like '%sp_gr_code_InsertSelect%' ) ");
            Querymain.Append(" ) ");
            Querymain.Append(" begin ");
            Querymain.Append(" drop proc sp_gr_code_InsertSelect   ");
            Querymain.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }




            Querymain.Clear();
            Querymain.Append(" if exists (select name from sys.procedures ");
            Querymain.Append(" where (name like '%sp_GrCodeDbClickReport%' ) ");
            Querymain.Append(" ) ");
            Querymain.Append(" begin ");
            Querymain.Append(" drop proc sp_GrCodeDbClickReport   ");
            Querymain.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }









            Querymain.Clear();
            Querymain.Append(" if exists (select name from sys.procedures ");
            Querymain.Append(" where (name like '%sp_gr_codeDelete%' ) ");
            Querymain.Append(" ) ");
            Querymain.Append(" begin ");
            Querymain.Append(" drop proc sp_gr_codeDelete   ");
            Querymain.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

            }
        }

        /// <summary>
        /// Creates the insert procedure. Its transaction wraps both the key lookup and the insert.
        /// The catch block raises any error again at severity 16, so the caller receives the
        /// database message.
        /// </summary>
        public void GrCodeInsert()
        {
            StringBuilder Querymain = new StringBuilder();
            Querymain.Append(" CREATE procedure sp_gr_codeInsert(   ");
            Querymain.Append("   @GR_CODE int ,   ");
            Querymain.Append("  @PARTICULAR varchar(50) ,   ");
            Querymain.Append("  @FIXED bit ,   ");
            Querymain.Append("  @AC_TYPE varchar(1) ,   ");
            Querymain.Append("  @serial int ,   ");
            Querymain.Append("  @inactive varchar(8) ,   ");
            Querymain.Append("  @groups varchar(1) ,   ");
            Querymain.Append("  @details varchar(6)   ");
            Querymain.Append("  )   ");
            Querymain.Append("     ");
            Querymain.Append("     ");
            Querymain.Append(" as   ");
            Querymain.Append(" begin    ");
            Querymain.Append("    begin try        ");
            Querymain.Append("     begin transaction        ");
            Querymain.Append("    ");
            Querymain.Append("    ");
            Querymain.Append("    ");
             Querymain.Append("  ");
            Querymain.Append("     ");
            // The new key is the current largest gr_code plus one. With keys 1, 2 and 7 present,
            // MAX gives 7 and the new row gets 8. On an empty table MAX returns null, the outer
            // isnull turns it into 0, and the first row gets 1.
            Querymain.Append("  declare @max_gr_code int    ");
            Querymain.Append("  select @max_gr_code = isnull(MAX(isnull(gr_code,0)),0)+1 from gr_code   ");
            Querymain.Append("    ");
            Querymain.Append("    ");
            Querymain.Append(" insert into GR_CODE (   ");
            Querymain.Append("    ");
            Querymain.Append("  GR_CODE  ,   ");
            Querymain.Append("  PARTICULAR  ,   ");
            Querymain.Append("  FIXED  ,   ");
            Querymain.Append("  AC_TYPE  ,   ");
            Querymain.Append("  serial ,   ");
            Querymain.Append("  inactive  ,   ");
            Querymain.Append("  groups ,   ");
            Querymain.Append("  details   ");
            Querymain.Append("    ");
            Querymain.Append(" )   ");
            Querymain.Append("    ");
            // The first value is the computed @max_gr_code, so the caller's @GR_CODE does not
            // decide the key of the new row.
            Querymain.Append(" values(   ");
            Querymain.Append("    ");
            Querymain.Append("  @max_gr_code  ,   ");
            Querymain.Append("  @PARTICULAR  ,   ");
            Querymain.Append("  @FIXED  ,   ");
            Querymain.Append("  @AC_TYPE  ,   ");
            Querymain.Append("  @serial  ,   ");
            Querymain.Append("  @inactive  ,   ");
            Querymain.Append("  @groups ,   ");
            Querymain.Append("  @details   ");
            Querymain.Append("    ");
            Querymain.Append(" )   ");
            Querymain.Append("    ");
            Querymain.Append("    ");
            Querymain.Append("  commit transaction       ");
            Querymain.Append("  end try        ");
            Querymain.Append("   begin catch        ");
            Querymain.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            Querymain.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            Querymain.Append("      raiserror(@err_msg,16,1)       ");
            Querymain.Append("          ");
            Querymain.Append("   rollback transaction       ");
            Querymain.Append("          ");
            Querymain.Append("  end catch       ");
            Querymain.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

                // The log call gets the same name, route text and number in both branches; only
                // the flag and message differ.
                SharedModify.PostModifyLog("sp_gr_codeInsert", 1, "Success", "api/Grcode1", 462);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_gr_codeInsert", 0, ex.Message, "api/Grcode1", 462);

            }
        }
        public void GrCodeUpdate()
        {
            StringBuilder Querymain = new StringBuilder();
            Querymain.Append(" create procedure sp_gr_codeUpdate(   ");
            Querymain.Append("   @GR_CODE int ,   ");
            Querymain.Append("  @PARTICULAR varchar(50) ,   ");
            Querymain.Append("  @FIXED bit ,   ");
            Querymain.Append("  @AC_TYPE varchar(1) ,   ");
            Querymain.Append("  @serial int ,   ");
            Querymain.Append("  @inactive varchar(8) ,   ");
            Querymain.Append("  @groups varchar(1) ,   ");
            Querymain.Append("  @details varchar(6)   ");
            Querymain.Append(" )   ");
            Querymain.Append(" as   ");
            Querymain.Append(" begin    ");
            Querymain.Append("    begin try        ");
            Querymain.Append("     begin transaction        ");
            Querymain.Append("    ");
            Querymain.Append(" update gr_code set particular=@PARTICULAR, ac_type=@AC_TYPE, fixed=@FIXED, serial=@serial,    ");
            Querymain.Append(" inactive=@inactive, groups=@groups, details=@details   ");
            Querymain.Append("  where gr_code=@GR_CODE   ");
       
          
             Querymain.Append("    ");
            Querymain.Append("  commit transaction       ");
            Querymain.Append("  end try        ");
            // Same error path as the insert: the database message is raised again at severity 16.
            Querymain.Append("   begin catch        ");
            Querymain.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            Querymain.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            Querymain.Append("      raiserror(@err_msg,16,1)       ");
            Querymain.Append("          ");
            Querymain.Append("   rollback transaction       ");
            Querymain.Append("          ");
            Querymain.Append("  end catch       ");
            Querymain.Append(" end   ");
            Querymain.Append("    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

                SharedModify.PostModifyLog("sp_gr_codeUpdate", 1, "Success", "api/Grcode1/Update", 462);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_gr_codeUpdate", 0, ex.Message, "api/Grcode1/Update", 462);

            }
        }



        public void GrCodeSelect()
        {
            StringBuilder Querymain = new StringBuilder();
            Querymain.Append("  ");
            Querymain.Append(" CREATE procedure sp_gr_code_Select @search varchar(50)   ");
            Querymain.Append(" as   ");
            Querymain.Append("  select * from gr_code where particular like '%'+@search+'%'   ");
            Querymain.Append(" order by ac_type, serial, gr_code   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

                SharedModify.PostModifyLog("sp_gr_code_Select", 1, "Success", "api/Grcode1", 462);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_gr_code_Select", 0, ex.Message, "api/Grcode1", 462);

            }
        }




        /// <summary>
        /// Creates a parameterless listing of all group codes, ordered by ac_type, serial, then
        /// particular.
        /// </summary>
        public void GrCodeInsertSelect()
        {
            StringBuilder Querymain = new StringBuilder();
            Querymain.Append(" create procedure sp_gr_code_InsertSelect   ");
            Querymain.Append(" as   ");
            Querymain.Append("    ");
             Querymain.Append("    ");
             // The sub_type particular is aliased as group_name so it does not clash with the
             // group's own PARTICULAR column in the result. Because the join to sub_type on groups
             // = sn is a left join, groups with no matching sub_type row are still listed, with a
             // null group_name.
             Querymain.Append(" select A.GR_CODE, A.PARTICULAR, a.fixed, a.ac_type, a.serial, a.inactive, a.groups, a.details,   ");
             Querymain.Append("  b.particular as group_name from gr_code a left join sub_type b on a.groups=b.sn    ");
             Querymain.Append("  order by a.ac_type, a.serial, a.particular    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

                SharedModify.PostModifyLog("sp_gr_code_InsertSelect", 1, "Success", "api/GrcodeInsertSelect", 462);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_gr_code_InsertSelect", 0, ex.Message, "api/GrcodeInsertSelect", 462);

            }
        }

        public void GrcodeDbClickReport()
        {
            StringBuilder Querymain = new StringBuilder();
            Querymain.Append("    ");
            Querymain.Append("  CREATE proc sp_GrCodeDbClickReport @gr_code int   ");
            Querymain.Append(" as   ");
            Querymain.Append(" begin   ");
            Querymain.Append(" select    ");
            Querymain.Append(" c.gr_code,c.particular as groupname,   ");
            Querymain.Append(" b.sb_code,b.particular as subgroupname,a.ac_code,a.particular   ");
            // Both joins are left joins, so an account whose sb_code has no sb_code row still
            // appears, with null sub-group fields.
            Querymain.Append(" from ac_code a left join sb_code b on a.sb_code=b.sb_code   ");
            Querymain.Append(" left join gr_code c on a.gr_Code=c.gr_code   ");
            Querymain.Append(" where a.gr_Code=@gr_code   ");
            // Only accounts whose firm is 0 or 1 are listed.
            Querymain.Append(" and (a.firm=0 or a.firm=1)   ");
            // An account counts as active when inactive is the text 'FALSE', null or empty; any
            // other value leaves it out of the report.
            Querymain.Append(" AND  (a.inactive='FALSE' OR ISNULL(a.INACTIVE,'' )='' )    ");
            // Rows come out grouped by sub-group code, then by account code.
            Querymain.Append(" order by a.sb_code,ac_code   ");
            Querymain.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

                SharedModify.PostModifyLog("sp_GrCodeDbClickReport", 1, "Success", "api/GrcodeDbClickReport", 462);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_GrCodeDbClickReport", 0, ex.Message, "api/GrcodeDbClickReport", 462);

            }
        }



        /// <summary>
        /// Creates the delete procedure, which removes the row with the given key inside a
        /// transaction; an unknown key deletes nothing and still commits. Errors are raised again
        /// at severity 16, as in the other write procedures.
        /// </summary>
        public void GrCodeDelete()
        {
            StringBuilder Querymain = new StringBuilder();
            Querymain.Append(" create procedure sp_gr_codeDelete   ");
            Querymain.Append(" (@gr_code int)   ");
            Querymain.Append(" as   ");
            Querymain.Append(" begin   ");
            Querymain.Append("    begin try        ");
            Querymain.Append("     begin transaction        ");
            Querymain.Append(" delete from GR_CODE   ");
            Querymain.Append(" where GR_CODE=@gr_code   ");
            Querymain.Append("  commit transaction       ");
            Querymain.Append("  end try        ");
            Querymain.Append("   begin catch        ");
            Querymain.Append("   declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)       ");
            Querymain.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()        ");
            Querymain.Append("      raiserror(@err_msg,16,1)       ");
            Querymain.Append("          ");
            Querymain.Append("   rollback transaction       ");
            Querymain.Append("          ");
            Querymain.Append("  end catch       ");
            Querymain.Append(" end    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(Querymain.ToString(), null);

                // Success and failure are logged under the delete route text with status 1 or 0,
                // as the other create methods do.
                SharedModify.PostModifyLog("sp_gr_codeDelete", 1, "Success", "api/Grcode1/Delete", 462);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_gr_codeDelete", 0, ex.Message, "api/Grcode1/Delete", 462);

            }
        }







    }
}
