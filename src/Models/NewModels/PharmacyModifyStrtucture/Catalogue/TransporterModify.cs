/*
 * Installs two SQL Server stored procedures over the transpoter table: one lists rows and one
 * deletes a row by sn. DropProc removes both if present. It must run first, because each create
 * method issues a plain create that fails when the procedure already exists. Each create method
 * runs its text through DapperHelper.ExecuteSqlStatement and posts the result to
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue
{
    public class TransporterModify
    {
        /// <summary>
        /// Each drop has its own try block, so if the first fails the error is printed and the
        /// second still runs. The Clear between them keeps the first batch's text out of the
        /// second.
        /// </summary>
        public void DropProc()
        {
            StringBuilder stmt = new StringBuilder();
            stmt.Append(" if exists (select name from sys.procedures ");
            stmt.Append(" where (name like '%sp_transporterSelect%' ) ");
            stmt.Append(" ) ");
            stmt.Append(" begin ");
            stmt.Append(" drop proc sp_transporterSelect   ");
            stmt.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
            }
            stmt.Clear();
            stmt.Append(" if exists (select name from sys.procedures ");
            stmt.Append(" where (name like '%sp_transporterDelete%' ) ");
            stmt.Append(" ) ");
            stmt.Append(" begin ");
            stmt.Append(" drop proc sp_transporterDelete   ");
            stmt.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
            }
        }

        public void TransporterSelect()
        {
            StringBuilder stmt = new StringBuilder();
            stmt.Append(" create procedure sp_transporterSelect   ");
            stmt.Append("    ");
            stmt.Append("    ");
            stmt.Append(" as   ");
            stmt.Append(" begin    ");
            // like '%%' matches any non-NULL transpoter value, so the procedure returns every row
            // except those where that column is NULL.
            stmt.Append(" select * from transpoter where transpoter like '%%'   ");
            stmt.Append(" end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
                SharedModify.PostModifyLog("sp_transporterSelect", 1, "Success", "api/Transporter", 1021);
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
                SharedModify.PostModifyLog("sp_transporterSelect", 0, err.Message, "api/Transporter", 1021);
            }
        }
        /// <summary>
        /// Creates the delete procedure. It removes the row with the given sn inside a transaction,
        /// and on error raises the message at severity 16 and rolls back.
        /// </summary>
        public void TransporterDelete()
        {
            StringBuilder stmt = new StringBuilder();
            stmt.Append("    ");
            stmt.Append(" CREATE procedure sp_transporterDelete     ");
            stmt.Append(" (@sn int)     ");
            stmt.Append("      ");
            stmt.Append(" as     ");
            stmt.Append(" begin    ");
            stmt.Append("     begin try              begin transaction    ");
            stmt.Append(" delete from transpoter     ");
            stmt.Append(" where sn=@sn     ");
            // The try, catch and raiserror text is packed into two appends, and the argument list
            // is split across them. The pieces join as 'raiserror(@err_msg,16  ,1)', which SQL
            // Server accepts because only spaces fall between 16 and the comma.
            stmt.Append(" commit transaction      end try      begin catch      declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max)   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()      raiserror(@err_msg,16 ");
            stmt.Append(" ,1)         rollback              end catch   ");
            stmt.Append(" end     ");

            try
            {
                // Status 1 is posted only when the create returned without throwing; otherwise the
                // catch logs status 0 with the message.
                DapperHelper.ExecuteSqlStatement(stmt.ToString());
                SharedModify.PostModifyLog("sp_transporterDelete", 1, "Success", "api/Transporter/Delete", 1021);
            }
            catch (Exception err)
            {
                Console.Write("Error info:" + err.Message);
                SharedModify.PostModifyLog("sp_transporterDelete", 0, err.Message, "api/Transporter/Delete", 1021);
            }
        }

    }
}
