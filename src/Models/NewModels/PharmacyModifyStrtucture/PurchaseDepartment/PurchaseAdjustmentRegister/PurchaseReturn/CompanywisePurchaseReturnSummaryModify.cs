/*
 * Rebuilds two purchase return reports: a per-company breakdown and a single grand-total row. Both
 * draw on purretu rows of sales type 'PR' for one firm and date range. DropProc removes both
 * procedures. Each create method then sends its CREATE text and records success or the error
 * message through SharedModify.PostModifyLog. A create fails while a procedure of the same name
 * still exists, so DropProc comes first.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.PurchaseReturn
{
    public class CompanywisePurchaseReturnSummaryModify
    {
        public void DropProc()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append(" if exists (select name from sys.procedures ");
            // The pattern matches any name containing the full Summary text, so it leaves
            // sp_CompanywisePurchaseReturnSum for the second block.
            sbComm.Append(" where (name like '%sp_CompanywisePurchaseReturnSummary%' ) ");
            sbComm.Append(" ) ");
            sbComm.Append(" begin ");
            sbComm.Append(" drop proc sp_CompanywisePurchaseReturnSummary   ");
            sbComm.Append(" end ");
            // Each drop has its own try block, so a failure here is printed and the second drop
            // still runs.
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }
            // Clear empties the builder so the second statement does not carry the first
            // statement's text.
            sbComm.Clear();
            sbComm.Append(" if exists (select name from sys.procedures ");
            sbComm.Append(" where (name like '%sp_CompanywisePurchaseReturnSum%' ) ");
            sbComm.Append(" ) ");
            sbComm.Append(" begin ");
            sbComm.Append(" drop proc sp_CompanywisePurchaseReturnSum   ");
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
        /// Groups the returns by company code and name. Rows with no cmplist match still count and
        /// are grouped under a NULL CompName. Each total is rounded to two decimals by the
        /// numeric(16,2) cast.
        /// </summary>
        public void CompanywisePurchaseReturnSummary()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append(" create proc sp_CompanywisePurchaseReturnSummary @firm  int,@init datetime,@final datetime   ");
            sbComm.Append(" as   ");
            sbComm.Append(" begin   ");
            sbComm.Append(" select a.Comp_Code as Compcode, b.CompName,cast (sum(a.amount+a.cc_charge+a.cc_free+a.excise)/1 as numeric(16,2)) as TotalAmount,    ");
            sbComm.Append("  cast(sum(a.discount)/1 as numeric(16,2))as TotalDiscount,    ");
            sbComm.Append("  cast(sum(a.vat)/1 as numeric(16,2))as TotalVat,    ");
            // Net is the gross amount less discount plus VAT. For example, amount 100, cc_charge
            // 5, cc_free 0, excise 2, discount 10 and vat 13 give a TotalAmount of 107 and a Net
            // of 110.
            sbComm.Append("  cast(sum(a.amount+a.cc_charge+a.cc_free+a.excise-a.DISCOUNT+a.VAT)/1 as numeric(16,2))as Net    ");
            sbComm.Append("  from ( purretu a  left join cmplist b on a.comp_code=b.compcode )    ");
            sbComm.Append("  where a.salestype='PR' and a.firm=@firm and a.ddate between @init and @final   ");
            sbComm.Append("  group by a.comp_code, b.compname order by b.compname   ");
            sbComm.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
                SharedModify.PostModifyLog("sp_CompanywisePurchaseReturnSummary", 1, "Success", "api/CompanywisePurchaseReturnSummary", 806);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseReturnSummary", 0, ex.Message, "api/CompanywisePurchaseReturnSummary", 806);
            }
        }
        /// <summary>
        /// With no GROUP BY, this returns exactly one row, with NULL totals when no rows match the
        /// firm and dates.
        /// </summary>
        public void CompanywisePurchaseReturnSummarySum()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append("  create proc sp_CompanywisePurchaseReturnSum @firm int, @init datetime, @final datetime   ");
            sbComm.Append("  as   ");
            sbComm.Append("  begin   ");
            // This total adds excise as the per-company summary does, so the grand total matches
            // the sum of the company rows.
            sbComm.Append("  select cast(sum(amount+cc_charge+cc_free+excise)/1 as numeric(16, 2))as amount, cast( sum(discount)/1 as numeric(16, 2)) as discount, cast( sum(vat)/1 as numeric(16, 2)) as vat,    ");
            // cc_charge, cc_free and freight are also reported as separate columns. Freight
            // appears only as its own column and is not part of amount or Net.
            sbComm.Append("  cast(sum(cc_charge)/1 as numeric(16, 2)) as cc_charge, cast(sum(cc_free)/1 as numeric(16, 2)) as cc_free, cast(sum(freight)/1 as numeric(16, 2)) as freight, cast(sum(amount-discount+vat+cc_charge+cc_Free+excise)/1 as numeric(16, 2)) as Net    ");
            sbComm.Append("  from purretu where    ");
            sbComm.Append("  salestype='PR'     ");
            sbComm.Append("  and (ddate between @init and @final) and firm=@firm   ");
            sbComm.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
                SharedModify.PostModifyLog("sp_CompanywisePurchaseReturnSum", 1, "Success", "api/CompanywisePurchaseReturnSummarySum", 806);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseReturnSum", 0, ex.Message, "api/CompanywisePurchaseReturnSummarySum", 806);
            }
        }
    }
}
