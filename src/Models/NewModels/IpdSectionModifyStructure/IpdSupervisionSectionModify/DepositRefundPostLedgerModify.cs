/*
 * Keeps the stored procedure sp_DepositRefundPostLedgerSelect in the database. DropProc removes it
 * if present, and PostLedger creates it again and records the outcome through
 * SharedModify.PostModifyLog. The procedure lists the calendar days in a date range that still
 * have unposted deposits or refunds. CREATE PROCEDURE fails when the name already exists, so
 * PostLedger succeeds only once DropProc has removed any earlier copy.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdSupervisionSectionModify
{
    public class DepositRefundPostLedgerModify
    {
        public void DropProc()
        {
            StringBuilder sql_text = new StringBuilder();
            sql_text.Append(" if exists (select name from sys.procedures ");
            // The check matches any procedure whose name contains this text, but the drop below
            // names the exact procedure.
            sql_text.Append(" where (name like '%sp_DepositRefundPostLedgerSelect%' ) ");
            sql_text.Append(" ) ");
            sql_text.Append(" begin ");
            sql_text.Append(" drop proc sp_DepositRefundPostLedgerSelect  ");
            sql_text.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql_text.ToString(), null);
            }
            catch (Exception ex)
            {
                // A failure here is only written to the console and is not sent to PostModifyLog,
                // and the method returns normally.
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void PostLedger()
        {
            StringBuilder sql_text = new StringBuilder();
            sql_text.Append("  ");
            sql_text.Append(" create procedure  sp_DepositRefundPostLedgerSelect (@init datetime,@final datetime, @firm int) ");
            sql_text.Append(" as ");
            sql_text.Append(" begin ");
            sql_text.Append(" SELECT AD_DATE, BS_DATE, 'FALSE' AS POSTED FROM CALENDAR  ");
            // Firm 0 selects every firm, because the CASE then compares firm with itself, which
            // holds for any non-null firm. Firm 3 keeps only firm 3 rows. BETWEEN includes both
            // @init and @final.
            sql_text.Append(" WHERE AD_DATE IN (SELECT DDATE FROM DEPOSIT WHERE POSTED=0 AND ddate between @init and @final AND FIRM=case when @firm  =0 then firm else @firm end)  ");
            // Using IN rather than a join returns each calendar row once, even when several
            // deposits and refunds fall on that day. POSTED is the constant 'FALSE', not a column
            // value.
            sql_text.Append(" OR AD_DATE IN (SELECT DDATE FROM REFUND WHERE POSTED=0 AND ddate between @init and @final  AND FIRM=case when @firm  =0 then firm else @firm end ) ORDER BY AD_DATE  ");
            sql_text.Append(" end ");
            sql_text.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql_text.ToString(), null);
                // Status 1 with "Success" marks a successful creation, and status 0 with the
                // exception message marks a failure. The other arguments are the same in both
                // calls.
                SharedModify.PostModifyLog("sp_DepositRefundPostLedgerSelect", 1, "Success", "api/Deposit/RefundPostLedger", 196);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DepositRefundPostLedgerSelect", 0, ex.Message, "api/Deposit/RefundPostLedger", 196);
            }
        }
    }
}
