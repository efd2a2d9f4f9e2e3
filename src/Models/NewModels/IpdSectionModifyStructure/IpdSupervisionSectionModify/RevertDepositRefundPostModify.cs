/*
 * Maintains sp_RevertDepositRefundPost, which undoes deposit and refund ledger posting for one
 * firm from a given date onward. DropProc removes any existing copy, then RevertDepositRefundPost
 * creates the procedure and logs the result through SharedModify.PostModifyLog. The procedure
 * removes the posted entries and resets the posted flags, which makes those days appear again in
 * sp_DepositRefundPostLedgerSelect.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdSupervisionSectionModify
{
    public class RevertDepositRefundPostModify
    {
        public void DropProc()
        {
            StringBuilder sql_text = new StringBuilder();
            sql_text.Append(" if exists (select name from sys.procedures ");
            sql_text.Append(" where (name like '%sp_RevertDepositRefundPost%' ) ");
            sql_text.Append(" ) ");
            sql_text.Append(" begin ");
            sql_text.Append(" drop proc sp_RevertDepositRefundPost  ");
            sql_text.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql_text.ToString(), null);
            }
            catch (Exception ex)
            {
                // Drop errors are only printed, and the method returns normally.
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void RevertDepositRefundPost()
        {
            StringBuilder sql_text = new StringBuilder();
            // The parameter order is @ddate, @firm, @vr_type. This differs from
            // sp_RevertDischargePost, which takes @firm first.
            sql_text.Append(" CREATE procedure sp_RevertDepositRefundPost (@ddate datetime,@firm int,@vr_type varchar(50)) ");
            sql_text.Append(" as ");
            sql_text.Append(" begin ");
            sql_text.Append(" begin try  ");
            sql_text.Append(" 			begin transaction  ");
            sql_text.Append("  ");
            // Here firm is compared directly, with no CASE, so firm 0 matches only rows stored
            // with firm 0 rather than every firm.
            sql_text.Append(" delete from ledger ");
            // Rows dated on or after @ddate go, so a revert from day D also clears every later
            // day, not just D.
            sql_text.Append("  where firm=@firm and ddate>=@ddate AND (VR_TYPE=@vr_type) ");
            sql_text.Append("  ");
            sql_text.Append("  ");
            sql_text.Append(" delete from DIVISION_ledger ");
            sql_text.Append("  where firm=@firm and ddate>=@ddate AND (VR_TYPE=@vr_type) ");
            sql_text.Append("  ");
            sql_text.Append("  delete from jmaster ");
            sql_text.Append("  where firm=@firm and ddate>=@ddate AND (VR_TYPE=@vr_type) ");
            sql_text.Append("  ");
            sql_text.Append("  ");
            // The deposit and refund resets filter only on firm and date, not on @vr_type. Both
            // tables are reset whichever voucher type was deleted above.
            sql_text.Append(" update deposit set posted=0 where ddate>=@ddate and firm=@firm  ");
            sql_text.Append("  ");
            sql_text.Append(" update refund set posted=0 where ddate>=@ddate and firm=@firm  ");
            // All three deletes and both updates commit together. Ledger rows are therefore never
            // removed without the source rows being marked unposted again.
            sql_text.Append(" commit transaction ");
            sql_text.Append(" 	 end try  ");
            sql_text.Append(" 	begin catch  ");
            sql_text.Append(" 	declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sql_text.Append("   select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            sql_text.Append("  ");
            // The original message is raised at severity 16, and the rollback that follows undoes
            // every delete and update already made.
            sql_text.Append("     raiserror(@err_msg,16,1) ");
            sql_text.Append(" 		rollback transaction ");
            sql_text.Append(" 	 ");
            sql_text.Append(" 			end catch ");
            sql_text.Append("  ");
            sql_text.Append(" end ");
            sql_text.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql_text.ToString(), null);
                // The same procedure name, route and number are logged on success (1) and on
                // failure (0, with the exception text).
                SharedModify.PostModifyLog("sp_RevertDepositRefundPost", 1, "Success", "api/IpdSection/RevertDepositRefundPost", 199);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_RevertDepositRefundPost", 0, ex.Message, "api/IpdSection/RevertDepositRefundPost", 199);
            }
        }
    }
}
