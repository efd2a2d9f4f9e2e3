/*
 * Maintains sp_RevertDischargePost, which undoes discharge ledger posting for one firm from a
 * given date onward. DropProc removes any existing copy, then RevertDischargePost creates the
 * procedure and logs the result through SharedModify.PostModifyLog. After a revert, the affected
 * discharges are unposted again and are listed once more by sp_DischargePostLedgerSelect.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdSupervisionSectionModify
{
    public class RevertDischargePostModify
    {
        public void DropProc()
        {
            StringBuilder sql_text = new StringBuilder();
            sql_text.Append(" if exists (select name from sys.procedures ");
            sql_text.Append(" where (name like '%sp_RevertDischargePost%' ) ");
            sql_text.Append(" ) ");
            sql_text.Append(" begin ");
            sql_text.Append(" drop proc sp_RevertDischargePost  ");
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

        public void RevertDischargePost()
        {
            StringBuilder sql_text = new StringBuilder();
            sql_text.Append("  ");
            // The parameters come in the order @firm, @ddate, @vr_type. Positional callers must
            // not reuse the order of the deposit/refund revert.
            sql_text.Append(" CREATE procedure  sp_RevertDischargePost (@firm int  , @ddate datetime,@vr_type varchar(50) ) ");
            sql_text.Append(" as ");
            sql_text.Append(" begin ");
            sql_text.Append(" begin try  ");
            sql_text.Append(" 		begin transaction  ");
            sql_text.Append("  ");
            sql_text.Append(" delete from ledger ");
            // The firm is matched exactly, so 0 does not mean all firms. Every row on or after
            // @ddate with the given voucher type is removed, not only that one day.
            sql_text.Append("  where firm=@firm and ddate>=@ddate AND (VR_TYPE=@vr_type) ");
            sql_text.Append("  ");
            sql_text.Append(" delete from DIVISION_ledger ");
            sql_text.Append("  where firm=@firm and ddate>=@ddate AND (VR_TYPE=@vr_type) ");
            sql_text.Append("  ");
            sql_text.Append(" delete from jmaster ");
            sql_text.Append("  where firm=@firm and ddate>=@ddate AND (VR_TYPE=@vr_type) ");
            sql_text.Append("   ");
            sql_text.Append("  ");
            // The posted reset uses firm and date only, so every discharge from @ddate onward
            // becomes unposted, whatever @vr_type was.
            sql_text.Append("  update discharge set posted=0 where ddate>=@ddate and firm=@firm  ");
            sql_text.Append("  commit transaction ");
            sql_text.Append(" 	 end try  ");
            sql_text.Append(" 	 begin catch  ");
            sql_text.Append(" 	 declare @err_msg varchar(max), @errnunber varchar(max), @errstate varchar(max) ");
            sql_text.Append("      select  @err_msg= ERROR_MESSAGE()  ,@errnunber  = ERROR_NUMBER()  , @errstate = ERROR_STATE()  ");
            // Raises the original message at severity 16. Execution then reaches the rollback,
            // which undoes the deletes and the update together.
            sql_text.Append(" 	 raiserror(@err_msg,16,1) ");
            sql_text.Append(" 	 rollback transaction ");
            sql_text.Append(" 	 end catch ");
            sql_text.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sql_text.ToString(), null);
                // Status 1 means the CREATE succeeded. The catch below logs 0 with the exception
                // message under the same name, route and number.
                SharedModify.PostModifyLog("sp_RevertDischargePost", 1, "Success", "api/IpdSection/RevertDischargePost", 198);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_RevertDischargePost", 0, ex.Message, "api/IpdSection/RevertDischargePost", 198);
            }
        }
    }
}
