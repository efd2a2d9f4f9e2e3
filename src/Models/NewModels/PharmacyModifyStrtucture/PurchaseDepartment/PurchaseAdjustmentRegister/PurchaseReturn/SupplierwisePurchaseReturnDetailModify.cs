/*
 * Rebuilds a detail report of purchase returns for one supplier, plus a one-row total for the same
 * supplier. Both procedures pick purretu rows by date range, firm and an exact pt_code, with no
 * sales type or posting filter. DropProc removes them before the create methods rebuild them. Each
 * step prints any exception it catches, and the create steps log status 1 or 0 through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.PurchaseReturn
{
    public class SupplierwisePurchaseReturnDetailModify
    {
        public void DropProc()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append(" if exists (select name from sys.procedures ");
            // This pattern matches any name containing it, and that includes
            // sp_SupplierwisePurchaseReturnDetailSum.
            sbComm.Append(" where (name like '%sp_SupplierwisePurchaseReturnDetail%' ) ");
            sbComm.Append(" ) ");
            sbComm.Append(" begin ");
            sbComm.Append(" drop proc sp_SupplierwisePurchaseReturnDetail   ");
            sbComm.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }
            // Clear empties the builder so the second statement starts from no text.
            sbComm.Clear();
            sbComm.Append(" if exists (select name from sys.procedures ");
            // The pattern also matches sp_SupplierwisePurchaseReturnDetail.
            sbComm.Append(" where (name like '%sp_SupplierwisePurchaseReturnDetailSum%' ) ");
            sbComm.Append(" ) ");
            sbComm.Append(" begin ");
            sbComm.Append(" drop proc sp_SupplierwisePurchaseReturnDetailSum   ");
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
        public void SupplierwisePurchaseReturnDetail()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append(" CREATE proc sp_SupplierwisePurchaseReturnDetail @init datetime, @final datetime, @firm int, @pt_code int, @ic bit   ");
            sbComm.Append(" as   ");
            sbComm.Append(" begin   ");
            sbComm.Append(" select a.ddate,b.bs_date, a.inv_no, a.BILL_NO,   ");
            // The divisor is 1 when @ic is 0 and 1.6 otherwise, so an amount of 80 becomes 50.00
            // with @ic 1.
            sbComm.Append(" cast(a.amount/(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as amount,   ");
            sbComm.Append(" cast(a.discount/(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as discount,   ");
            sbComm.Append(" cast(a.vat/(case when @ic = 0 then 1 else 1.6 end)  as numeric(16, 2))as vat,   ");
            sbComm.Append(" cast(a.cc_charge/(case when @ic = 0 then 1 else 1.6 end)  as numeric(16, 2))as cc_charge,    ");
            sbComm.Append("  cast(a.cc_free/(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as cc_free,   ");
            sbComm.Append("  cast(a.freight/(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as freight,   ");
            sbComm.Append("  cast(a.adjust/(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as adjust,   ");
            // Net is amount less discount, plus vat, cc_charge, cc_free, freight and adjust. For
            // example, at @ic 0, amount 100, discount 10, vat 13 and the rest 0 give 103.00. No
            // column is wrapped in isnull, so a NULL in any of them makes that row's Net NULL.
            sbComm.Append("  cast((a.amount-a.discount+a.vat+a.cc_charge+a.cc_Free+a.freight+a.adjust)/(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as Net    ");
            // pt_code must match exactly, so 0 returns only rows whose pt_code is 0.
            sbComm.Append("  from purretu a left join calendar b on a.ddate=b.ad_date where a.ddate between @init and @final and a.firm=@firm and a.pt_code=@pt_code order by a.ddate, a.inv_no   ");
            sbComm.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseReturnDetail", 1, "Success", "api/SupplierwisePurchaseReturnDetail", 808);

            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseReturnDetail", 0, ex.Message, "api/SupplierwisePurchaseReturnDetail", 808);
            }
        }
        public void SupplierwisePurchaseReturnDetailSum()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append(" create proc sp_SupplierwisePurchaseReturnDetailSum @init datetime, @final datetime, @firm int, @pt_code int, @ic bit   ");
            sbComm.Append(" as   ");
            sbComm.Append(" begin   ");
            sbComm.Append(" select cast(sum(amount)/(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as  amount,   ");
            sbComm.Append(" cast(sum(discount)/(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as   discount,   ");
            sbComm.Append(" cast(sum(vat) /(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as  vat,   ");
            sbComm.Append(" cast(sum(cc_charge) /(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as  cc_charge,   ");
            sbComm.Append(" cast(sum(cc_free) /(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as  cc_free,   ");
            sbComm.Append(" cast(sum(freight) /(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as  freight,   ");
            sbComm.Append(" cast(sum(adjust) /(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as  adjust,   ");
            // SUM skips rows whose Net expression is NULL, matching the detail rows that show no
            // Net.
            sbComm.Append(" cast(sum(amount-discount+vat+cc_charge+cc_Free+freight+adjust) /(case when @ic = 0 then 1 else 1.6 end) as numeric(16, 2)) as Net    ");
            sbComm.Append(" from purretu where ddate between @init and @final and firm=@firm and pt_code=@pt_code    ");
            sbComm.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseReturnDetailSum", 1, "Success", "api/SupplierwisePurchaseReturnDetailSum", 808);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseReturnDetailSum", 0, ex.Message, "api/SupplierwisePurchaseReturnDetailSum", 808);
            }
        }
    }
}
