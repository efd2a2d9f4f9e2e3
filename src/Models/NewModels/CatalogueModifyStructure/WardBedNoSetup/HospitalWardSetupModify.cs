/*
 * Installs three stored procedures over the ward table, for search by particular, insert and edit,
 * by sending CREATE PROCEDURE text through DapperHelper.ExecuteSqlStatement. DropProc removes
 * existing copies first and must run before the create methods, because a create against a
 * procedure that still exists fails. Each create method logs success (status 1) or the exception
 * message (status 0) with SharedModify.PostModifyLog under its procedure name and route. Each
 * error is caught and written to the console, so callers never see an exception. The insert
 * procedure assigns the ward number itself inside its transaction.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.WardBedNoSetup
{
    public class HospitalWardSetupModify
    {
        /// <summary>
        /// Three independent guarded drops, each in its own try, so one failure does not stop the
        /// others. Their outcomes go only to the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_wardSelectByWardName%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_wardSelectByWardName   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }


            // Clearing the builder keeps the previous drop statement out of the next batch.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_wardInsert%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_wardInsert  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_wardEdit%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_wardEdit  ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

        }
        /// <summary>
        /// Creates sp_wardSelectByWardName, which returns every ward column ordered by particular.
        /// </summary>
        public void WardGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE PROCEDURE sp_wardSelectByWardName @search varchar(50)   ");
            sb.Append(" as ");
            sb.Append(" begin  ");
            sb.Append("  ");
            // The search is wrapped in % on both sides: "ICU" matches "ICU" and "Neo ICU". An
            // empty search becomes '%%', which returns every ward whose particular is not null.
            sb.Append(" select a.* from ward a  where  a.particular like  '%'+@search+'%'  order by particular ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                // Success is logged only if ExecuteSqlStatement returned without throwing.
                // Otherwise the catch logs status 0 with the error text.
                SharedModify.PostModifyLog("sp_wardSelectByWardName", 1, "Success", "api/Ward/select", 331);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_wardSelectByWardName", 0, ex.Message, "api/Ward/select", 331);
            }
        }

        /// <summary>
        /// Creates sp_wardInsert, which adds one ward row numbered after the current highest
        /// wardno.
        /// </summary>
        public void WardInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_wardInsert(@wardno int, @particular varchar(50), @wardtype int) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" \tbegin try  ");
            sb.Append(" \t\t\tbegin transaction  ");
            sb.Append(" declare @max_wardno int ");
            // For example, with wards 1 to 5 present, max(wardno)+1 gives 6. On an empty table max
            // returns NULL, NULL+1 stays NULL, and the isnull on the next line turns it into 1.
            sb.Append(" select @max_wardno =  max(wardno)+1 from ward ");
            sb.Append(" set @max_wardno=isnull(@max_wardno,1) ");
            sb.Append("  ");
            // The number read from ward and this insert run inside the same transaction, so the
            // rollback in the catch undoes the insert if it fails.
            sb.Append(" insert into ward ( wardno,particular, wardtype ) values ( @max_wardno, @particular, @wardtype ) ");
            sb.Append("  commit transaction ");
            sb.Append(" \t end try  ");
            sb.Append(" \tbegin catch  ");
            sb.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // RAISERROR at severity 16 hands the original message back to the caller but does not
            // end the catch block, so the rollback below still runs.
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append(" \t ");
            sb.Append(" \trollback transaction ");
            sb.Append(" \t ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_wardInsert", 1, "Success", "api/Ward", 331);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_wardInsert", 0, ex.Message, "api/Ward", 331);
            }
        }

        /// <summary>
        /// Creates sp_wardEdit, which changes particular and wardtype for the ward whose wardno
        /// equals the argument. An unknown wardno updates no rows and raises no error.
        /// </summary>
        public void WardUpdate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" CREATE procedure sp_wardEdit(@wardno int ,@particular varchar(50), @wardtype int) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" \tbegin try  ");
            sb.Append(" \t\t\tbegin transaction  ");
            sb.Append(" update ward set particular=@particular, wardtype=@wardtype where wardno=@wardno ");
            sb.Append("  commit transaction ");
            sb.Append(" \t end try  ");
            sb.Append(" \tbegin catch  ");
            sb.Append(" \tdeclare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" \tselect  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sb.Append("     raiserror(@err_msg,16,1) ");
            sb.Append(" \t ");
            sb.Append(" \trollback transaction ");
            sb.Append(" \t ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_wardEdit", 1, "Success", "api/Ward/Update", 331);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_wardEdit", 0, ex.Message, "api/Ward/Update", 331);
            }
        }

    }
}
