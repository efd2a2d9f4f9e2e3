/*
 * Rebuilds the purchase return register, which lists individual returns with party details and
 * derived totals, and a companion procedure that adds the same figures into one row. Both use the
 * same WHERE clause over purretu, so the total row covers the rows the register filters in.
 * DropProc must run before the two create methods. Every step prints any exception it catches, and
 * the create steps also log status 1 or 0 through SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.PurchaseReturn
{
    public class PurchaseReturnBookModify
    {
        public void DropProc()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append(" if exists (select name from sys.procedures ");
            // LIKE with a % on each side matches any name containing this text, so
            // sp_PurchaseReturnRegisterSum also satisfies this check.
            sbComm.Append(" where (name like '%sp_PurchaseReturnRegister%' ) ");
            sbComm.Append(" ) ");
            sbComm.Append(" begin ");
            sbComm.Append(" drop proc sp_PurchaseReturnRegister   ");
            sbComm.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
            }
            sbComm.Clear();
            sbComm.Append(" if exists (select name from sys.procedures ");
            // This pattern also matches sp_PurchaseReturnRegister.
            sbComm.Append(" where (name like '%sp_PurchaseReturnRegisterSum%' ) ");
            sbComm.Append(" ) ");
            sbComm.Append(" begin ");
            sbComm.Append(" drop proc sp_PurchaseReturnRegisterSum   ");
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
        /// Creates the register: one row per return, with the calendar date and account contact
        /// details from left joins, ordered by ddate and then inv_no.
        /// </summary>
        public void PurchaseReturnRegister()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append("    ");
            sbComm.Append(" CREATE proc sp_PurchaseReturnRegister @init datetime,@final datetime,@firm int,@pt_code int,@ic bit,@posted int   ");
            sbComm.Append(" as   ");
            sbComm.Append(" begin   ");
            sbComm.Append(" select c.email, c.email1, a.cash, b.bs_date, c.particular, a.ddate, a.fy, a.comp_code, a.inv_no, a.cc_inc, a.vat_inc, a.mrn, a.bill_no, a.bill_date, a.pt_code,    ");
            // When @ic is 0, each money column is divided by 1 and stays as stored. Any other @ic
            // divides by 1.6, so an amount of 160 is returned as 100.
            sbComm.Append("  a.amount /(case when @ic=0 then 1 else 1.6 end) as amount,    ");
            // The discount figure folds scheme, rd and extra into one value. isnull counts a
            // missing one as 0 instead of turning the whole expression NULL.
            sbComm.Append("  (a.discount+isnull(a.scheme,0)+isnull(a.rd,0)+isnull(extra,0))/(case when @ic=0 then 1 else 1.6 end)  as discount,    ");
            sbComm.Append("  a.vat/(case when @ic=0 then 1 else 1.6 end)  as vat,    ");
            sbComm.Append("  a.freight/(case when @ic=0 then 1 else 1.6 end)  as freight,    ");
            sbComm.Append("  a.excise/(case when @ic=0 then 1 else 1.6 end)  as excise,    ");
            sbComm.Append("  a.cc_charge/(case when @ic=0 then 1 else 1.6 end)  as cc_charge,    ");
            sbComm.Append("  a.cc_Free/(case when @ic=0 then 1 else 1.6 end)  as cc_free,    ");
            sbComm.Append("  a.[user], a.firm, a.billtime, a.remarks,    ");
            // Age counts the day boundaries from ddate to the current date, so a return dated
            // today gives 0.
            sbComm.Append("  a.posted,datediff(day,  a.ddate, getdate() ) as Age,    ");
            sbComm.Append("  (a.amount+a.cc_charge+a.cc_free+isnull(a.freight,0)-isnull(a.adjust,0)) /(case when @ic=0 then 1 else 1.6 end)  as nAmount,    ");
            // NET adds VAT, charges and freight to amount, then subtracts adjust, discount,
            // scheme, rd and extra. For example, with @ic 1, amount 160, vat 16, discount 8,
            // scheme 8 and all else 0 give (160+16-8-8)/1.6 = 100.
            sbComm.Append("  (a.amount+a.cc_charge+a.cc_free+a.vat-a.discount+isnull(a.freight,0)-isnull(a.adjust,0)-isnull(a.scheme,0)-isnull(a.rd,0)-isnull(extra,0))/(case when @ic=0 then 1 else 1.6 end)  as NET    ");
            sbComm.Append("  from purretu a    ");
            sbComm.Append("  left join calendar b on a.ddate=b.ad_date left join ac_code c on a.pt_code=c.ac_code   ");
            sbComm.Append("  where 1=1    ");
            // Rows whose salestype is 'PR', NULL or empty are all treated as returns.
            sbComm.Append("  and (a.salestype='PR' or isnull(a.salestype,'')=''  )    ");
            // An @posted of 1 keeps posted rows and 0 keeps unposted rows. Any other value makes
            // both sides 1, so no row is filtered out; for example, @posted 2 reads 1=1. A NULL
            // posted matches neither 1 nor 0.
            sbComm.Append("   and case when @posted=1 then a.posted when @posted=0 then a.posted else 1 end=case when @posted=1 then 1  when @posted=0 then 0 else 1 end   ");
            sbComm.Append("  and  a.ddate between @init and @final AND a.firm=@firm   ");
            // An @pt_code of 0 compares pt_code with itself, which keeps every party whose pt_code
            // is not NULL. Any other value keeps only that party.
            sbComm.Append("  and a.pt_code=case when @pt_code=0 then a.pt_code else @pt_code end order by a.ddate, a.inv_no   ");
            sbComm.Append("    ");
            sbComm.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
                SharedModify.PostModifyLog("sp_PurchaseReturnRegister", 1, "Success", "api/PurchaseReturnRegister", 804);

            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseReturnRegister", 0, ex.Message, "api/PurchaseReturnRegister", 804);
            }
        }
        public void PurchaseReturnRegisterSum()
        {
            StringBuilder sbComm = new StringBuilder();
            sbComm.Append("    ");
            sbComm.Append(" CREATE proc sp_PurchaseReturnRegisterSum @init datetime,@final datetime,@firm int,@pt_code int,@ic bit,@posted int   ");
            sbComm.Append(" as   ");
            sbComm.Append(" begin   ");
            sbComm.Append("  select sum(a.vat)/(case when @ic=0 then 1 else 1.6 end) as vat,    ");
            sbComm.Append("  sum(a.discount+isnull(a.scheme,0)+isnull(a.rd,0)+isnull(extra,0))/(case when @ic=0 then 1 else 1.6 end) as discount,    ");
            sbComm.Append("  sum(a.amount+a.cc_charge+a.cc_free+isnull(a.freight,0)-isnull(a.adjust,0)) /(case when @ic=0 then 1 else 1.6 end) as  nAmount,    ");
            sbComm.Append("  sum(a.amount+a.cc_charge+a.cc_free+a.vat-a.discount+isnull(a.freight,0)-isnull(a.adjust,0)-isnull(a.scheme,0)-isnull(a.rd,0)-isnull(extra,0))/(case when @ic=0 then 1 else 1.6 end) as NET    ");
            sbComm.Append("  from purretu a    ");
            sbComm.Append("  where 1=1    ");
            sbComm.Append("  and (a.salestype='PR' or isnull(a.salestype,'')=''  )    ");
            sbComm.Append("    and case when @posted=1 then a.posted when @posted=0 then a.posted else 1 end=case when @posted=1 then 1  when @posted=0 then 0 else 1 end   ");
            sbComm.Append("  and  a.ddate between @init and @final AND a.firm=@firm   ");
            sbComm.Append("  and a.pt_code=case when @pt_code=0 then a.pt_code else @pt_code end   ");
            sbComm.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sbComm.ToString());
                SharedModify.PostModifyLog("sp_PurchaseReturnRegisterSum", 1, "Success", "api/PurchaseReturnRegisterSum", 804);
            }
            catch (Exception ex)
            {
                System.Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PurchaseReturnRegisterSum", 0, ex.Message, "api/PurchaseReturnRegisterSum", 804);
            }
        }
    }
}
