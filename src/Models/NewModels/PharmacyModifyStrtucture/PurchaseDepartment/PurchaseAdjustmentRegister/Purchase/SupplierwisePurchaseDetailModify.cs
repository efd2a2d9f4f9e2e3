/*
 * Creates two SQL Server report procedures for a single supplier and firm over a date range.
 * sp_SupplierwisePurchaseDetailSelect lists each purchase invoice, and
 * sp_SupplierwisePurchaseDetailSum returns one row of totals. Both scale their figures down by 1.6
 * when @ic is set. DropProc removes both procedures so that the CREATE methods, which fail if the
 * name exists, can run afterwards. Each method catches its own SQL errors.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase

{
    public class SupplierwisePurchaseDetailModify
    {
        #region Drop  sp
        /// <summary>
        /// One builder is reused: Clear empties it between the two statements, so each batch holds
        /// a single drop. Each statement runs in its own try block, so a failure dropping the first
        /// procedure does not stop the second drop.
        /// </summary>
        public void DropProc()
        {
            StringBuilder a = new StringBuilder();

            a.Append(" if exists (select name from sys.procedures ");
            a.Append(" where (name like '%sp_SupplierwisePurchaseDetailSelect%' ) ");
            a.Append(" ) ");
            a.Append(" begin ");
            a.Append(" drop proc sp_SupplierwisePurchaseDetailSelect   ");
            a.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(a.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Second 
            a.Clear();
            a.Append(" if exists (select name from sys.procedures ");
            a.Append(" where (name like '%sp_SupplierwisePurchaseDetailSum%' ) ");
            a.Append(" ) ");
            a.Append(" begin ");
            a.Append(" drop proc sp_SupplierwisePurchaseDetailSum   ");
            a.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(a.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        #endregion

        #region sp_SupplierwisePurchaseDetailSelect execute
        /// <summary>
        /// Sends the CREATE for the per-invoice listing. The result is logged with status 1 on
        /// success or 0 and the exception message on failure. Exceptions are swallowed after
        /// logging.
        /// </summary>
        public void SupplierwisePurchaseDetailSelect()
        {
            StringBuilder a = new StringBuilder();

            a.Append("    ");
            a.Append("  CREATE proc sp_SupplierwisePurchaseDetailSelect @init datetime,@final datetime,@firm int ,@pt_code int, @ic bit   ");
            a.Append("  as   ");
            a.Append("  begin   ");
            a.Append("  select a.ddate,b.bs_date, a.inv_no, a.BILL_NO,    ");
            // When @ic is non-zero, each value is divided by 1.6 and rounded to two decimals: for
            // example, an amount of 160.00 becomes 100.00. When @ic is 0 the divisor is 1 and
            // values pass through unchanged.
            a.Append("  cast(a.amount/(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as amount,    ");
            a.Append("  cast(a.discount/(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as discount,    ");
            a.Append("  cast(a.vat/(case when @ic=0 then 1 else 1.6 end)  as numeric(16,2))as vat,    ");
            a.Append("  cast(a.cc_charge/(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as cc_charge,    ");
            a.Append("  cast(a.cc_free/(case when @ic=0 then 1 else 1.6 end)as numeric(16,2))  as cc_free,    ");
            a.Append("  cast(a.freight/(case when @ic=0 then 1 else 1.6 end)as numeric(16,2))  as freight,    ");
            // adjust alone is kept to six decimal places; every other column is cast to two.
            a.Append("  cast(a.adjust/(case when @ic=0 then 1 else 1.6 end)as numeric(16,6))  as adjust,   ");
            // Net uses plain addition with no ISNULL, so a NULL in any of these seven columns
            // makes that invoice's Net NULL.
            a.Append("  cast((a.amount-a.discount+a.vat+a.cc_charge+a.cc_Free+a.freight+a.adjust)/(case when @ic=0 then 1 else 1.6 end)as numeric(16,2)) as Net    ");
            a.Append("  from purch a left join calendar b on a.ddate=b.ad_date where a.ddate between @init and @final   ");
            // Firm and supplier are exact matches here: unlike the register procedures, a 0 does
            // not mean all. No salestype filter is applied.
            a.Append("  and a.firm=@firm    ");
            a.Append("  and a.pt_code=@pt_code    ");
            a.Append("  order by a.ddate, a.inv_no    ");
            a.Append("  end ");
                
            try
            {
                DapperHelper.ExecuteSqlStatement(a.ToString());
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseDetailSelect", 1, "Success", "api/SupplierwisePurchaseDetailSelect", 794);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseDetailSelect", 0, ex.Message, "api/SupplierwisePurchaseDetailSelect", 794);
            }
        }
        #endregion

        #region sp_SupplierwisePurchaseSummarySum



        /// <summary>
        /// Creates the totals procedure with the same parameters and row filter as the detail
        /// listing, returning one summed row. It is logged the same way as
        /// SupplierwisePurchaseDetailSelect.
        /// </summary>
        public void SupplierwisePurchaseDetailSum()
        {
           StringBuilder a = new StringBuilder();

            a.Append("  CREATE proc sp_SupplierwisePurchaseDetailSum @init datetime,@final datetime,@firm int ,@pt_code int, @ic bit   ");
            a.Append("  as   ");
            a.Append("  begin   ");
            a.Append("  select    ");
            a.Append("  cast(sum(amount)/(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as  amount,    ");
            a.Append("  cast(sum(discount)/(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as   discount,    ");
            a.Append("  cast(sum(vat) /(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as  vat,    ");
            a.Append("  cast(sum(cc_charge) /(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as  cc_charge,    ");
            a.Append("  cast(sum(cc_free) /(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as  cc_free,    ");
            a.Append("  cast(sum(freight) /(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as  freight,   ");
            a.Append("  cast(sum(adjust) /(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as  adjust,     ");
            // SUM ignores NULLs column by column, but here the whole expression is summed. An
            // invoice with a NULL in any term is therefore left out of Net while still counting in
            // the separate column totals.
            a.Append("  cast(sum(amount-discount+vat+cc_charge+cc_Free+freight+adjust) /(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as Net    ");
            a.Append("  from purch a left join calendar b on a.ddate=b.ad_date where a.ddate between @init and @final   ");
            a.Append("  and a.firm=@firm    ");
            a.Append("  and a.pt_code=@pt_code    ");
            a.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(a.ToString());
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseDetailSum", 1, "Success", "api/SupplierwisePurchaseDetailSum", 794);
            }
            
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseDetailSum", 0, ex.Message, "api/SupplierwisePurchaseDetailSum", 794);
            }
        }
        #endregion
    }
}
