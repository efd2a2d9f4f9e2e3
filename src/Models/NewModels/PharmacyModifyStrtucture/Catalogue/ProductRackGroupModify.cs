/*
 * Builds and runs SQL Server DDL for four stored procedures over the drugrack and drugrackgroup
 * tables: a search for each table and a combined insert-or-edit procedure for each. CREATE
 * PROCEDURE fails on an existing name, so DropProc removes existing copies and has to run before
 * the create methods. The two write procedures take a @mode argument that picks insert or edit
 * inside one transaction. Each create method sends one batch through
 * DapperHelper.ExecuteSqlStatement and passes the outcome to SharedModify.PostModifyLog: status 1
 * with "Success", or 0 with the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    public class ProductRackGroupModify
    {
        /// <summary>
        /// Drops the four rack procedures one batch and one try block at a time, so a failure is
        /// printed and the rest still run. The LIKE test with % on both sides is met by any
        /// procedure name containing the text.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_drugrackselect%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_drugrackselect   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                // Failures are only printed; a procedure left in place makes its later CREATE
                // fail, and that failure is logged by the create method.
                Console.Write("Error info:" + ex.Message);
            }

            sqlStatement.Clear();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_drugrackgroupinsert%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_drugrackgroupinsert   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            sqlStatement.Clear();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_drugrackgroupselect%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_drugrackgroupselect   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sqlStatement.Clear();
            sqlStatement.Append(" if exists (select name from sys.procedures ");
            sqlStatement.Append(" where (name like '%sp_drugrackinsert%' ) ");
            sqlStatement.Append(" ) ");
            sqlStatement.Append(" begin ");
            sqlStatement.Append(" drop proc sp_drugrackinsert   ");
            sqlStatement.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        /// <summary>
        /// Creates sp_drugrackselect, which searches racks by part of their rack number and adds
        /// each rack's group name.
        /// </summary>
        public void DrugRackSelect()
        {
            StringBuilder sqlStatement = new StringBuilder();
            // The procedure has no begin/end; its body runs to the end of the batch, which is the
            // single select below.
            sqlStatement.Append("  create procedure sp_drugrackselect @search varchar(20)    ");
            sqlStatement.Append("  as    ");
            // The search matches anywhere in rackno, so 'A1' finds A1, A12 and BA1. The left join
            // keeps racks whose rack_group has no drugrackgroup row, with rackgroup null. In SQL
            // Server those nulls sort first, and racks are then ordered by group name and rack
            // number.
            sqlStatement.Append("    select a.*, b.detail as rackgroup from drugrack a left join drugrackgroup b on a.rack_group=b.sn where rackno like '%'+@search+'%' order by b.detail, a.rackno     ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
                SharedModify.PostModifyLog("sp_drugrackselect", 1, "Success",
                 "api/DrugRack/Select", 1016);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_drugrackselect", 0, ex.Message,
                "api/DrugRack/Select", 1016);
            }
        }

        public void DrugRackGroupUpdate()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append("   CREATE procedure sp_drugrackgroupinsert       ");
            sqlStatement.Append("      ");
            sqlStatement.Append("   @mode varchar(6), @sn int , @detail varchar(200)        ");
            sqlStatement.Append("   as       ");
            sqlStatement.Append("   begin try    ");
            sqlStatement.Append("    begin transaction    ");
            // The two if blocks are separate tests rather than if/else; @mode holds one value, so
            // at most one branch runs.
            sqlStatement.Append("   if @mode='Insert'        ");
            sqlStatement.Append("   begin        ");
            sqlStatement.Append("     insert into drugrackgroup (detail) values (@detail)        ");
            sqlStatement.Append("   end        ");
            sqlStatement.Append("   if @mode='Edit'        ");
            sqlStatement.Append("   begin        ");
            sqlStatement.Append("     update drugrackgroup set detail=@detail where sn=@sn      ");
            sqlStatement.Append("    end    ");
            sqlStatement.Append("  commit transaction   ");
            sqlStatement.Append(" end try    ");
            // The catch raises the error message again at severity 16 so the caller sees it, then
            // rolls back the open transaction.
            sqlStatement.Append("  begin catch    ");
            sqlStatement.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sqlStatement.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sqlStatement.Append("     raiserror(@err_msg,16,1)   ");
            sqlStatement.Append("     ");
            sqlStatement.Append("  rollback transaction   ");
            sqlStatement.Append("     ");
            sqlStatement.Append(" end catch ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
                SharedModify.PostModifyLog("sp_drugrackgroupinsert", 1, "Success",
                "api/DrugRackGroup/Update", 1016);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_drugrackgroupinsert", 0, ex.Message,
                "api/DrugRackGroup/Update", 1016);
            }
        }

        public void DrugRackGroupSelect()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append("  create procedure sp_drugrackgroupselect @search varchar(20)    ");
            sqlStatement.Append("  as    ");
            sqlStatement.Append("  select * from drugrackgroup where DETAIL like '%'+@search+'%' order by detail     ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
                SharedModify.PostModifyLog("sp_drugrackgroupselect", 1, "Success",
                "api/DrugRackGroup", 1016);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_drugrackgroupselect", 0, ex.Message,
                "api/DrugRackGroup", 1016);
            }
        }


        public void DrugRackUpdate()
        {
            StringBuilder sqlStatement = new StringBuilder();
            sqlStatement.Append("    ");
            sqlStatement.Append("    CREATE procedure sp_drugrackinsert        ");
            sqlStatement.Append("    @mode varchar(6), @sn int , @rackno varchar(20), @rack_group int, @detail varchar(200), @firm int        ");
            sqlStatement.Append("    as        ");
            sqlStatement.Append("    begin try    ");
            sqlStatement.Append("    begin transaction    ");
            sqlStatement.Append("    if @mode='Insert'        ");
            sqlStatement.Append("    begin        ");
            // rack_group holds a drugrackgroup sn; sp_drugrackselect joins on it to show the group
            // name.
            sqlStatement.Append("      insert into drugrack (rackno, rack_group, detail, firm) values (@rackno, @rack_group, @detail, @firm)        ");
            sqlStatement.Append("    end        ");
            sqlStatement.Append("    if @mode='Edit'        ");
            sqlStatement.Append("    begin        ");
            sqlStatement.Append("      update drugrack set rackno=@rackno, rack_group=@rack_group, detail=@detail, firm=@firm where sn=@sn    ");
            sqlStatement.Append("    end        ");
            sqlStatement.Append("      ");
            sqlStatement.Append("  commit transaction   ");
            sqlStatement.Append(" end try    ");
            sqlStatement.Append("  begin catch    ");
            sqlStatement.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            sqlStatement.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            sqlStatement.Append("     raiserror(@err_msg,16,1)   ");
            sqlStatement.Append("     ");
            sqlStatement.Append("  rollback transaction   ");
            sqlStatement.Append("     ");
            sqlStatement.Append(" end catch   ");
            try
            {
                // Logging follows only a batch that ran without throwing; on failure the catch
                // logs status 0 with the exception message under the same name and route.
                DapperHelper.ExecuteSqlStatement(sqlStatement.ToString());
                SharedModify.PostModifyLog("sp_drugrackinsert", 1, "Success",
                "api/DrugRack/Update", 1016);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_drugrackinsert", 0, ex.Message,
                "api/DrugRack/Update", 1016);
            }
        }
    }

}
