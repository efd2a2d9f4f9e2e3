/*
 * Drops and recreates the stored procedure sp_DischargePostLedgerSelect, which counts unposted
 * discharges per day up to a cut-off date. It follows the same drop-then-create order as the other
 * modify classes in this folder, and it logs the create result through SharedModify.PostModifyLog
 * with an empty route string.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdSupervisionSectionModify
{
    public class DischargePostLedgerModify
    {
        public void DropProc()
        {
            StringBuilder sql_text = new StringBuilder();
            sql_text.Append(" if exists (select name from sys.procedures ");
            sql_text.Append(" where (name like '%sp_DischargePostLedgerSelect%' ) ");
            sql_text.Append(" ) ");
            sql_text.Append(" begin ");
            sql_text.Append(" drop proc sp_DischargePostLedgerSelect  ");
            sql_text.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql_text.ToString(), null);
            }
            catch (Exception ex)
            {
                // Drop errors go only to the console, and the method returns normally.
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void PostLedger()
        {
            StringBuilder sql_text = new StringBuilder();
            sql_text.Append("  ");
            // Only an upper date bound is taken, so every unposted discharge on or before @ddate
            // is listed, however old.
            sql_text.Append(" create procedure sp_DischargePostLedgerSelect  (@ddate datetime, @firm int) ");
            sql_text.Append(" as ");
            sql_text.Append(" begin ");
            sql_text.Append(" select a.ddate,b.bs_date, count(*) as Cnt, a.posted, a.fy from discharge a ");
            // A left join keeps discharge days that have no calendar row, and those rows come back
            // with a null bs_date.
            sql_text.Append(" left join calendar b on a.ddate=b.ad_date ");
            // Firm 0 means all firms, because the CASE turns the test into a.firm = a.firm.
            sql_text.Append(" where a.ddate<=@ddate and a.firm=case when @firm =0 then a.firm else @firm end and a.posted=0 ");
            // Cnt is the number of discharges in each group. One date yields two rows if its
            // discharges carry two different fy values.
            sql_text.Append(" group by a.ddate, b.bs_date, a.posted, a.fy order by a.ddate ");
            sql_text.Append(" end ");
            sql_text.Append("  ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sql_text.ToString(), null);
                // Only the status and message differ between the success and failure log calls.
                SharedModify.PostModifyLog("sp_DischargePostLedgerSelect", 1, "Success", "", 195);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_DischargePostLedgerSelect", 0, ex.Message, "", 195);
            }
        }
    }
}
