/*
 * Rebuilds a per-supplier summary of purchase returns and a grand-total procedure with the same
 * columns and filter. Both read purretu rows with a sales type of exactly 'PR' in a date range,
 * either for one firm or, when @firm is 0, across firms, and they scale money by the @ic divisor.
 * DropProc clears both names before the create methods rebuild them. Each step prints any
 * exception it catches, and the create steps log status 1 or 0 through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.PurchaseReturn
{
    public class SupplierwisePurchaseReturnSummaryModify
    {
        public void DropProc()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append(" if exists (select name from sys.procedures ");
            // This pattern matches only names containing the full Summary text, so the Sum
            // procedure is left for the second block.
            sbComm.Append(" where (name like '%sp_SupplierwisePurchaseReturnSummary%' ) ");
            sbComm.Append(" ) ");
            sbComm.Append(" begin ");
            sbComm.Append(" drop proc sp_SupplierwisePurchaseReturnSummary   ");
            sbComm.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }
            // Clear empties the builder so the second drop statement starts from no text.
            sbComm.Clear();
            sbComm.Append(" if exists (select name from sys.procedures ");
            // The pattern also matches sp_SupplierwisePurchaseReturnSummary.
            sbComm.Append(" where (name like '%sp_SupplierwisePurchaseReturnSum%' ) ");
            sbComm.Append(" ) ");
            sbComm.Append(" begin ");
            sbComm.Append(" drop proc sp_SupplierwisePurchaseReturnSum   ");
            sbComm.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }
        }
        /// <summary>
        /// Groups returns by supplier code, with the account's particular and two email columns,
        /// ordered by particular. A code with no ac_code row still forms a group, with NULL
        /// details.
        /// </summary>
        public void SupplierwisePurchaseReturnSummary()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append("    ");
            sbComm.Append(" CREATE proc sp_SupplierwisePurchaseReturnSummary @init datetime, @final datetime, @firm int, @ic bit   ");
            sbComm.Append(" as   ");
            sbComm.Append(" begin   ");
            sbComm.Append(" select a.Pt_code,b.Particular, b.email, b.email1,   ");
            sbComm.Append("  cast(sum(a.Amount)/(case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as Amount,   ");
            sbComm.Append("  cast(sum(a.discount+isnull(a.scheme,0)+isnull(a.rd,0)+isnull(a.extra,0))/(case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as Discount,   ");
            // Vat combines vat, free_vat and VATADJUST, with the last two counted as 0 when NULL.
            // For example, vat 13, free_vat 2 and a NULL VATADJUST give 15.00 at @ic 0.
            sbComm.Append("  cast(sum(a.vat+ isnull(a.free_vat,0) + ISNULL(A.VATADJUST,0))/(case when @ic=0 then 1 else 1.6 end) as numeric(16, 2))  as Vat,   ");
            sbComm.Append("  cast(sum(isnull(a.adjust,0) )/(case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as Adjust,    ");
            sbComm.Append("  cast(sum(a.cc_charge)/(case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as Cc_Charge,    ");
            sbComm.Append("  cast(sum(a.cc_Free)/(case when @ic=0 then 1 else 1.6 end) as numeric(16, 2))  as Cc_Free,    ");
            // NET uses a.vat alone rather than the combined Vat column. It adds freight and
            // subtracts adjust, discount, scheme, rd and extra. For example, amount 200, vat 26,
            // discount 20, freight 4 and all else 0 give 210.00 at @ic 0 and 131.25 at @ic 1.
            sbComm.Append("  cast(sum(a.amount+a.cc_charge+a.cc_free+a.vat-a.discount+isnull(a.freight,0)-isnull(a.adjust,0)-isnull(a.scheme,0)-isnull(a.rd,0)-isnull(extra,0))/(case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as NET    ");
            sbComm.Append("  from purretu a left join ac_code b on a.pt_code=b.ac_code    ");
            // An @firm of 0 compares firm with itself, which includes every row whose firm is not
            // NULL. Any other value selects only that firm.
            sbComm.Append("  where a.ddate between @init and @final and a.firm = case when @firm = 0 then a.firm else @firm end    ");
            // Only 'PR' qualifies here, so a NULL or empty salestype is left out.
            sbComm.Append("  and a.salestype='PR'    ");
            sbComm.Append("  group by a.pt_code, b.particular, b.email, b.email1    ");
            sbComm.Append("  order by b.particular   ");
            sbComm.Append("  end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseReturnSummary", 1, "Success", "api/SupplierwisePurchaseReturnSummarySelect", 807);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseReturnSummary", 0, ex.Message, "api/SupplierwisePurchaseReturnSummarySelect", 807);
            }
        }
        /// <summary>
        /// Returns grand totals over the summary's filter without grouping. It always returns a
        /// single row, with NULL columns when nothing matches.
        /// </summary>
        public void SupplierwisePurchaseReturnSum()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append(" CREATE proc sp_SupplierwisePurchaseReturnSum @init datetime, @final datetime, @firm int, @ic bit   ");
            sbComm.Append(" as   ");
            sbComm.Append(" begin   ");
            sbComm.Append(" select cast(sum(a.Amount) / (case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as Amount,   ");
            sbComm.Append("   cast(sum(a.discount + ISNULL(a.scheme, 0) + ISNULL(a.rd, 0) + ISNULL(a.extra, 0)) / (case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as Discount,   ");
            // This grand-total Vat includes free_vat, matching the sum of the
            // per-supplier Vat rows.
            sbComm.Append("   cast(sum(a.vat + ISNULL(a.free_vat, 0) + ISNULL(VATADJUST, 0)) / (case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as Vat,   ");
            sbComm.Append("   cast(sum(ISNULL(a.adjust, 0)) / (case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as Adjust,   ");
            sbComm.Append("   cast(sum(a.cc_charge) / (case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as Cc_Charge,   ");
            sbComm.Append("   cast(sum(a.cc_Free) / (case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as Cc_Free,   ");
            sbComm.Append("   cast(sum(a.amount + a.cc_charge + a.cc_free + a.vat - a.discount + ISNULL(a.freight, 0) - ISNULL(a.adjust, 0) - ISNULL(a.scheme, 0) - ISNULL(a.rd, 0) - ISNULL(extra, 0)) / (case when @ic=0 then 1 else 1.6 end) as numeric(16, 2)) as NET    ");
            sbComm.Append("  from purretu a    ");
            // The same @firm rule as the summary applies: 0 takes rows from every firm.
            sbComm.Append("  where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end    ");
            sbComm.Append("  and a.salestype='PR'   ");
            sbComm.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseReturnSum", 1, "Success", "api/SupplierwisePurchaseReturnSum", 807);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseReturnSum", 0, ex.Message, "api/SupplierwisePurchaseReturnSum", 807);
            }
        }
    }
}
