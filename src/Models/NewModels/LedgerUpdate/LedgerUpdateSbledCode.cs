/*
 * Defines, but does not run, a stored procedure that sets sbled_code to 0 on every ledger row
 * where it is null, inside a transaction. LedgerUpdate builds the CREATE PROC text in a
 * StringBuilder and hands it to DapperHelper.ExecuteSqlStatement.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.LedgerUpdate
{
    public class LedgerUpdateSbledCode
    {
       public void LedgerUpdate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create proc sp_ledger_SbledCode_Update (@sbled_code int) ");
            sb.Append(" as ");
            sb.Append(" begin ");
            sb.Append(" begin try ");
            sb.Append(" begin transaction ");
            // Only null values change; rows that already hold a code keep it.
            sb.Append(" update ledger set sbled_code =0 where sbled_code is null ");
            sb.Append(" commit transaction ");
            sb.Append(" end try ");
            sb.Append(" begin catch ");
            sb.Append(" declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sb.Append(" select @err_msg= ERROR_MESSAGE() ,@errnunber = ERROR_NUMBER() , @errstate = ERROR_STATE() ");
            // The captured error text is raised again at severity 16 before the rollback.
            sb.Append(" raiserror(@err_msg,16,1) ");
            sb.Append(" rollback transaction ");
            sb.Append(" end catch ");
            sb.Append(" end ");
            try
            {
               DapperHelper.ExecuteSqlStatement(sb.ToString(), null, null);



            }
            catch (Exception ex)
            {
                // A failure, such as the procedure already existing, is only written to the
                // console, so the caller gets no signal.
                Console.Write("Error info:" + ex.Message);
            }
        }
    }
}
