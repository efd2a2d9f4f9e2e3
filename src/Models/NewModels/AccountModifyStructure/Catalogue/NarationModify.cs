/*
 * Installs three stored procedures that add, change and remove NARATION rows keyed by SN. DropProc
 * must run before the create methods, since each CREATE procedure fails when a procedure of that
 * name exists. It drops the insert, update and delete procedures in that order, each guarded by if
 * exists and each in its own try block. NarationInsert, NarationUpdate and NarationDelete each
 * send one CREATE statement through DapperHelper.ExecuteSqlStatement and record success, or the
 * exception message, with SharedModify.PostModifyLog. Every failure is caught here and none is
 * rethrown.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System.Text;
using belmedor.api.Belmedor.Controllers;
using System.Web.Http;
using System.Web.Http.Controllers;

namespace belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue
{
    public class NarationModify
    {
        /// <summary>
        /// A failure on one drop is only written to the console and does not stop the next. Nothing
        /// is logged through SharedModify from this method.
        /// </summary>
        public void DropProc()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_NARATION_Insert%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_NARATION_Insert   ");
            stringBuilder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Clear empties the builder so the update drop is sent alone, not after the insert
            // drop text in one batch.
            stringBuilder.Clear();
            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_NARATION_Update%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_NARATION_Update   ");
            stringBuilder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            // Same reset before the delete procedure drop.
            stringBuilder.Clear();
            stringBuilder.Append(" if exists (select name from sys.procedures ");
            stringBuilder.Append(" where (name like '%sp_NARATION_Delete%' ) ");
            stringBuilder.Append(" ) ");
            stringBuilder.Append(" begin ");
            stringBuilder.Append(" drop proc sp_NARATION_Delete   ");
            stringBuilder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void NarationInsert()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(" create procedure sp_NARATION_Insert(   ");
            stringBuilder.Append("  @SN int,   ");
            stringBuilder.Append("  @NARATIONS varchar(50)   ");
            stringBuilder.Append(" )   ");
            stringBuilder.Append(" as   ");
            stringBuilder.Append(" begin    ");
            stringBuilder.Append("  begin try    ");
            stringBuilder.Append("    begin transaction    ");
            stringBuilder.Append(" insert into NARATION (   ");
            stringBuilder.Append("  SN ,   ");
            stringBuilder.Append("  NARATIONS   ");
            stringBuilder.Append(" )   ");
            stringBuilder.Append("    ");
            stringBuilder.Append(" values(   ");
            stringBuilder.Append("  @SN ,   ");
            stringBuilder.Append("  @NARATIONS   ");
            stringBuilder.Append(" )   ");
            stringBuilder.Append(" commit transaction   ");
            stringBuilder.Append(" end try    ");
            // ERROR_MESSAGE is read inside the catch block, where it still describes the failed
            // statement, and is passed to raiserror so the client receives it.
            stringBuilder.Append(" begin catch    ");
            stringBuilder.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stringBuilder.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            stringBuilder.Append(" raiserror(@err_msg,16,1)   ");
            stringBuilder.Append(" rollback transaction   ");
            stringBuilder.Append(" end catch   ");
            stringBuilder.Append(" end   ");
            try
            {
                // Sending the CREATE text only stores the procedure; it does not insert a row. The
                // success entry is written only if that step returns without an exception.
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);

                SharedModify.PostModifyLog("sp_NARATION_Insert", 1, "Success", "api/Naration", 476);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_NARATION_Insert",0, ex.Message, "api/Naration", 476);
            }
        }

        public void NarationUpdate()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("    ");
            stringBuilder.Append(" create procedure sp_NARATION_Update(   ");
            stringBuilder.Append("  @SN int,   ");
            stringBuilder.Append("  @NARATIONS varchar(50)   ");
            stringBuilder.Append(" )   ");
            stringBuilder.Append(" as   ");
            stringBuilder.Append(" begin    ");
            stringBuilder.Append("  begin try    ");
            stringBuilder.Append("    begin transaction    ");
            stringBuilder.Append("    ");
            stringBuilder.Append(" update NARATION   ");
            stringBuilder.Append(" set    ");
            stringBuilder.Append("    ");
            stringBuilder.Append(" NARATIONS=@NARATIONS   ");
            stringBuilder.Append("    ");
            stringBuilder.Append(" where   ");
            stringBuilder.Append(" SN=@SN   ");
            stringBuilder.Append(" commit transaction   ");
            stringBuilder.Append(" end try    ");
            stringBuilder.Append(" begin catch    ");
            stringBuilder.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stringBuilder.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            stringBuilder.Append(" raiserror(@err_msg,16,1)   ");
            stringBuilder.Append(" rollback transaction   ");
            stringBuilder.Append(" end catch   ");
            stringBuilder.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);

                SharedModify.PostModifyLog("sp_NARATION_Update", 1, "Success", "api/Naration/Update", 476);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_NARATION_Update",0, ex.Message, "api/Naration/Update", 476);
            }
        }

        /// <summary>
        /// Creates sp_NARATION_Delete, which removes the rows with the given SN inside a
        /// transaction. An SN with no row is not an error and simply deletes nothing.
        /// </summary>
        public void NarationDelete()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("    ");
            stringBuilder.Append(" create procedure sp_NARATION_Delete   ");
            stringBuilder.Append(" (@SN int)   ");
            stringBuilder.Append(" as   ");
            stringBuilder.Append(" begin    ");
            stringBuilder.Append("  begin try    ");
            stringBuilder.Append("    begin transaction    ");
            stringBuilder.Append("    ");
            stringBuilder.Append(" delete from NARATION    ");
            stringBuilder.Append(" where    ");
            stringBuilder.Append(" SN=@SN   ");
            stringBuilder.Append(" commit transaction   ");
            stringBuilder.Append(" end try    ");
            stringBuilder.Append(" begin catch    ");
            stringBuilder.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   ");
            stringBuilder.Append(" select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()    ");
            stringBuilder.Append(" raiserror(@err_msg,16,1)   ");
            stringBuilder.Append(" rollback transaction   ");
            stringBuilder.Append(" end catch   ");
            stringBuilder.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stringBuilder.ToString(), null, null);

                // All three create methods log under the number 476. Each uses its own procedure
                // name and route string, so entries can be told apart by those.
                SharedModify.PostModifyLog("sp_NARATION_Delete", 1, "Success", "api/Naration/Delete", 476);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_NARATION_Delete",0, ex.Message, "api/Naration/Delete", 476);
            }
        }


    }
}
