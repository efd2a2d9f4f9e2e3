/*
 * Installs four SQL Server stored procedures over the wardservice_time table, which holds a
 * standard time per service and ward: a lookup by service, an insert with a computed sn, an update
 * by sn and a delete by sn. Each method assembles T-SQL in its own StringBuilder and sends it
 * through DapperHelper.ExecuteSqlStatement without parameters, so calls are independent. DropProc
 * should run before the create methods, since CREATE PROCEDURE fails if the name already exists.
 * Create results go to SharedModify.PostModifyLog as status 1 or status 0 with the exception
 * message. Exceptions are caught and never rethrown.
 */
using System;
using System.Linq;
using System.Web;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using Newtonsoft.Json.Linq;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ServiceMasterSetup
{
    public class ServiceStandardTimeModify
    {
        /// <summary>
        /// Drops all four ward-time procedures in separate executions. A failure in one try is
        /// written to the console and the next drop is still attempted, and none of these drops is
        /// recorded through PostModifyLog.
        /// </summary>
        public void DropProc()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            // IF EXISTS stops the drop from erroring when the procedure was never created.
            strb.Append(" if exists (select name from sys.procedures ");
            strb.Append(" where (name like '%sp_ServiceWardtimeGet%' ) ");
            strb.Append(" ) ");
            strb.Append(" begin ");
            strb.Append(" drop proc sp_ServiceWardtimeGet  ");
            strb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
            }
            catch (Exception ex)
            { Console.Write("Error info:" + ex.Message); }


            strb.Append(" if exists (select name from sys.procedures ");
            strb.Append(" where (name like '%sp_ServiceWardtimeAdd%' ) ");
            strb.Append(" ) ");
            strb.Append(" begin ");
            strb.Append(" drop proc sp_ServiceWardtimeAdd  ");
            strb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);

            }
            catch (Exception ex)
            { Console.Write("Error info:" + ex.Message); }


            strb.Append(" if exists (select name from sys.procedures ");
            strb.Append(" where (name like '%sp_ServiceWardtimeUpdate%' ) ");
            strb.Append(" ) ");
            strb.Append(" begin ");
            strb.Append(" drop proc sp_ServiceWardtimeUpdate  ");
            strb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
            }
            catch (Exception ex)
            { Console.Write("Error info:" + ex.Message); }

            strb.Append(" if exists (select name from sys.procedures ");
            strb.Append(" where (name like '%sp_ServiceWardtimeDelete%' ) ");
            strb.Append(" ) ");
            strb.Append(" begin ");
            strb.Append(" drop proc sp_ServiceWardtimeDelete  ");
            strb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
            }
            catch (Exception ex)
            { Console.Write("Error info:" + ex.Message); }
        }


        /// <summary>
        /// Creates the lookup procedure, which returns every ward-time row for one service id.
        /// </summary>
        public void ServiceWardtimeSelect()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();

            strb.Append("    ");
            strb.Append(" create procedure sp_ServiceWardtimeGet @servid int   ");
            strb.Append(" as   ");
            strb.Append(" begin   ");
            // The left join keeps rows whose wardno has no entry in ward; for those, particular
            // comes back NULL instead of the row being dropped. Results are ordered by wardno, so
            // a service with times for wards 3, 1 and 2 lists them as 1, 2, 3.
            strb.Append(" select a.*,b.particular from wardservice_time a left join ward b on a.wardno = b.wardno where a.servid=@servid order by a.wardno    ");
            strb.Append(" end   ");


            try
            {
                // The create runs on its own, and only a clean run reaches the success log on the
                // next line.
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);

                SharedModify.PostModifyLog("sp_ServiceWardtimeGet", 1, "Success", "api/ServiceWardtimeSelect", 288);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_ServiceWardtimeGet", 0, ex.Message, "api/ServiceWardtimeSelect", 288);
            }
       
        }

        /// <summary>
        /// Creates the insert procedure. The stored sn is computed from the table, while servid,
        /// wardno and stdtime come from the caller.
        /// </summary>
        public void ServiceWardtimeInsert()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();

            strb.Append("    ");
            strb.Append(" create procedure sp_ServiceWardtimeAdd @sn int ,@servid int,  @wardno int , @stdtime int   ");
            strb.Append(" as   ");
            strb.Append(" begin   ");
            strb.Append(" begin try    ");
            strb.Append("    begin transaction    ");
            strb.Append(" declare @max_sn int   ");
            // The next sn is one past the highest present. If the highest sn is 41, the new row
            // gets 42.
            strb.Append(" select @max_sn= max(sn)+1 from wardservice_time   ");
            // With no rows, max(sn) is NULL and stays NULL after +1, so isnull makes the first sn
            // 1.
            strb.Append(" set @max_sn=isnull(@max_sn,1)   ");
            // The maximum lookup and the insert run in one transaction, so the catch rolls back
            // both if the insert fails.
            strb.Append(" insert into wardservice_time (sn, servid, wardno, stdtime ) values (@max_sn, @servid, @wardno, @stdtime )    ");
            strb.Append("   commit transaction   ");
            strb.Append(" end try    ");
            strb.Append("  begin catch    ");
            strb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            strb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // Severity 16 returns the message to the caller but does not abort the batch, so the
            // rollback that follows still executes.
            strb.Append("     raiserror(@err_msg,16,1)   ");
            strb.Append("     ");
            strb.Append("  rollback transaction   ");
            strb.Append("     ");
            strb.Append(" end catch   ");
            strb.Append(" end   ");
            strb.Append("    ");


            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);

                SharedModify.PostModifyLog("sp_ServiceWardtimeAdd", 1, "Success", "api/ServiceWardtimeInsert", 288);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_ServiceWardtimeAdd", 0, ex.Message, "api/ServiceWardtimeInsert", 288);
            }

           
        }


        /// <summary>
        /// Creates the update procedure, which replaces servid, wardno and stdtime on the row with
        /// the given sn.
        /// </summary>
        public void ServiceWardtimeUpdate()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();

            strb.Append("    ");
            strb.Append(" create procedure sp_ServiceWardtimeUpdate @sn int, @servid int,  @wardno int , @stdtime int   ");
            strb.Append(" as   ");
            strb.Append(" begin   ");
            strb.Append(" begin try    ");
            strb.Append("    begin transaction    ");
            // All three columns are overwritten together, so callers must pass the current values
            // of any field they do not mean to change. An sn with no row updates nothing and still
            // commits.
            strb.Append(" update wardservice_time set servid=@servid, wardno=@wardno, stdtime=@stdtime where sn=@sn    ");
            strb.Append("   commit transaction   ");
            strb.Append(" end try    ");
            strb.Append("  begin catch    ");
            strb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            strb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            strb.Append("     raiserror(@err_msg,16,1)   ");
            strb.Append("     ");
            strb.Append("  rollback transaction   ");
            strb.Append("     ");
            strb.Append(" end catch   ");
            strb.Append(" end   ");

            try
            {
                // If the create fails, for example because DropProc did not remove an existing
                // procedure, the catch logs status 0 with the server's message.
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);

                SharedModify.PostModifyLog("sp_ServiceWardtimeUpdate", 1, "Success", "api/ServiceWardtimeUpdate", 288);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_ServiceWardtimeUpdate", 0, ex.Message, "api/ServiceWardtimeUpdate", 288);
            }

         
        }

        public void ServiceWardtimeDelete()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();

            strb.Append("    ");
            strb.Append(" create procedure sp_ServiceWardtimeDelete @sn int   ");
            strb.Append(" as   ");
            strb.Append(" begin   ");
            strb.Append(" begin try    ");
            strb.Append("    begin transaction    ");
            // An sn that matches nothing deletes nothing and still commits without error.
            strb.Append(" delete from wardservice_time where sn=@sn   ");
            strb.Append("   commit transaction   ");
            strb.Append(" end try    ");
            strb.Append("  begin catch    ");
            strb.Append("  declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            strb.Append("  select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            // raiserror passes the original message up at severity 16, and execution continues to
            // the rollback.
            strb.Append("     raiserror(@err_msg,16,1)   ");
            strb.Append("     ");
            strb.Append("  rollback transaction   ");
            strb.Append("     ");
            strb.Append(" end catch   ");
            strb.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(strb.ToString(), null, null);
                // Logged only after a successful create. The catch handles the failure path with
                // status 0.
                SharedModify.PostModifyLog("sp_ServiceWardtimeDelete", 1, "Success", "api/ServiceWardtimeDelete", 288);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_ServiceWardtimeDelete", 0, ex.Message, "api/ServiceWardtimeDelete", 288);
            }

            
        }
    }
}
