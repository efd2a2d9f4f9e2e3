/*
 * Installs one stored procedure that lists individual draft receipts for a date range, optionally
 * limited to a single party and firm. DropProc removes any earlier copy, because the CREATE PROC
 * in PartywiseDraftReceiptDetailSummary fails if the name exists. The create result goes to
 * SharedModify.PostModifyLog under the number 909.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DraftReceipt
{
    public class PartywiseDraftReceiptDetailModify
    {
        /// <summary>
        /// Only one procedure belongs to this class, so there is a single guarded drop, and errors
        /// are printed, not thrown.
        /// </summary>
        public void DropProc()
        {
            var sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PartywiseDraftReceiptDetailSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PartywiseDraftReceiptDetailSummary   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }

        /// <summary>
        /// Returns one row per draft, without grouping, so every receipt in the range appears on
        /// its own line.
        /// </summary>
        public void PartywiseDraftReceiptDetailSummary()
        {
            var sb = new StringBuilder();
            sb.Append(" create proc sp_PartywiseDraftReceiptDetailSummary @init datetime, @final datetime, @firm int, @pt_code int     ");
            sb.Append(" as begin     ");
            // df_no is exposed as inv_no, and that alias is also used in the ORDER BY below.
            sb.Append(" select a.ddate, b.bs_date,c.particular, a.df_no as inv_no, a.naration,     ");
            sb.Append(" cast(a.amount as numeric(16, 2)) as amount,     ");
            sb.Append(" cast(a.commission as numeric(16, 2)) as commission,      ");
            // net is amount minus commission for each single draft; 1000.00 with a commission of
            // 25.00 gives 975.00.
            sb.Append(" cast(a.amount-a.commission as numeric(16, 2)) as net     ");
            // The left joins keep drafts whose date has no calendar row or whose party has no
            // ac_code row, and those drafts show null bs_date or particular.
            sb.Append("  from drafts a left join calendar b on a.ddate = b.ad_date left join AC_CODE c on a.pt_code = c.ac_code     ");
            sb.Append("  where      ");
            sb.Append("  a.ddate between @init and @final      ");
            sb.Append("  and a.firm=case when @firm = 0 then a.firm else @firm end     ");
            // @firm and @pt_code each disable their filter when passed as 0.
            sb.Append("  and a.pt_code=case when @pt_code = 0 then a.pt_code else @pt_code end     ");
            // Rows are sorted by date and then by invoice number within the same date.
            sb.Append("  order by a.ddate, inv_no      ");
            sb.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_PartywiseDraftReceiptDetailSummary", 1, "Success", "api/PartywiseDraftReceiptDetailSummary", 909);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_PartywiseDraftReceiptDetailSummary", 0, e.Message, "api/PartywiseDraftReceiptDetailSummary", 909);
            }
        }
    }
}
