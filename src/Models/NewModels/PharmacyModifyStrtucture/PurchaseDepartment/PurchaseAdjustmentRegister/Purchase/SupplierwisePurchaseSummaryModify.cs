/*
 * Creates two SQL Server purchase summary procedures by supplier.
 * sp_SupplierwisePurchaseSummarySelect returns one row per supplier, and
 * sp_SupplierwisePurchaseSummarySum returns the matching grand total. Both read purch rows of type
 * PU, NE, NP or NF in a date range, treat @firm 0 as every firm, and divide every figure by 1.6
 * when @ic is set. DropProc has to run before the two CREATE methods, because CREATE fails if the
 * procedure already exists.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    public class SupplierwisePurchaseSummaryModify
    {
        #region Drop  sp
        /// <summary>
        /// The builder is cleared between the two statements. Each drop has its own try block, so
        /// an error on the first still lets the second run; errors only reach the console.
        /// </summary>
        public void  DropProc()
        {
            StringBuilder a = new StringBuilder();

            a.Append(" if exists (select name from sys.procedures ");
            a.Append(" where (name like '%sp_SupplierwisePurchaseSummarySelect%' ) ");
            a.Append(" ) ");
            a.Append(" begin ");
            a.Append(" drop proc sp_SupplierwisePurchaseSummarySelect   ");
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
            a.Append(" where (name like '%sp_SupplierwisePurchaseSummarySum%' ) ");
            a.Append(" ) ");
            a.Append(" begin ");
            a.Append(" drop proc sp_SupplierwisePurchaseSummarySum   ");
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

        #region sp_SupplierwisePurchaseSummarySelect execute
        /// <summary>
        /// Sends the CREATE for the per-supplier summary. The outcome is logged with status 1 or
        /// with status 0 and the exception message. SQL errors never propagate to the caller.
        /// </summary>
        public void SupplierwisePurchaseSummarySelect()
        {
            StringBuilder a = new StringBuilder();

            a.Append("    ");
            a.Append("  CREATE proc sp_SupplierwisePurchaseSummarySelect @init datetime,@final datetime,@firm int ,@ic bit   ");
            a.Append("  as   ");
            a.Append("  begin   ");
            // Rows are grouped by supplier code together with its name and both email columns from
            // ac_code. Suppliers missing from ac_code still appear, with NULL name and emails.
            a.Append("  select a.Pt_code,b.Particular, b.email, b.email1,    ");
            a.Append("  cast(sum(a.Amount)/(case when @ic=0 then 1 else 1.6 end) as numeric(16,2)) as Amount,    ");
            // Discount collects discount, scheme, rd and extra, with NULLs in the last three
            // counted as zero. For example, 20 + 5 + NULL + 3 gives 28, or 17.50 when @ic is set.
            a.Append("  cast(sum(a.discount+isnull(a.scheme,0)+isnull(a.rd,0)+isnull(a.extra,0) )/(case when @ic=0 then 1 else 1.6 end)  as numeric(16,2)) as Discount,   ");
            a.Append("  cast(sum(a.vat+ isnull(a.free_vat,0) + ISNULL(A.VATADJUST,0))/(case when @ic=0 then 1 else 1.6 end) as numeric(16,2))  as Vat,    ");
            // Adjust keeps five decimal places; the other columns are rounded to two.
            a.Append("  cast(sum(isnull(a.adjust,0) )/(case when @ic=0 then 1 else 1.6 end) as numeric(16,5))  as Adjust,    ");
            a.Append("  cast(sum(a.cc_charge)/(case when @ic=0 then 1 else 1.6 end) as numeric(16,2))  as Cc_Charge,    ");
            a.Append("  cast(sum(a.cc_Free)/(case when @ic=0 then 1 else 1.6 end)   as numeric(16,2))as Cc_Free,    ");
            // Net also adds excise and free VAT, which are not returned as separate columns.
            // excise and adjust are wrapped in ISNULL as well, so a NULL in either counts as zero.
            a.Append("  cast(sum(a.amount+a.cc_charge+a.cc_free+isnull(a.excise,0)-a.DISCOUNT+a.VAT+ isnull(a.free_vat,0)+ ISNULL(A.VATADJUST,0)+isnull(a.adjust,0)-isnull(a.scheme,0)   ");
            a.Append("  -isnull(a.rd,0)-isnull(extra,0) )/(case when @ic=0 then 1 else 1.6 end)  as numeric(16,2))as NET    ");
            a.Append("  from purch a left join ac_code b on a.pt_code=b.ac_code    ");
            // With @firm 0, the CASE compares firm with itself, so every firm passes except rows
            // whose firm is NULL.
            a.Append("  where a.ddate between @init and  @final  and a.firm= case when @firm=0 then a.firm else @firm end    ");
            a.Append("  and a.salestype in ( 'PU' , 'NE', 'NP', 'NF'  )    ");
            a.Append("  group by a.pt_code, b.particular, b.email, b.email1    ");
            a.Append("  order by b.particular    ");
            a.Append("  end   ");
            
            try
            {
                DapperHelper.ExecuteSqlStatement(a.ToString());
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseSummarySelect", 1, "Success", "api/SupplierwisePurchaseSummarySelect", 793);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseSummarySelect", 0, ex.Message, "api/SupplierwisePurchaseSummarySelect", 793);
            }
        }
        #endregion

        #region sp_SupplierwisePurchaseSummarySum

        /// <summary>
        /// Uses the same date, firm and salestype filter and the same column formulas as the
        /// per-supplier procedure, but without grouping or the ac_code join, and returns a single
        /// grand-total row.
        /// </summary>
        public void SupplierwisePurchaseSummarySum()
        {
           StringBuilder a = new StringBuilder();

            a.Append("    ");
            a.Append("  CREATE proc sp_SupplierwisePurchaseSummarySum @init datetime,@final datetime,@firm int ,@ic bit   ");
            a.Append("  as   ");
            a.Append("  begin   ");
 	        a.Append(" select    ");
            a.Append(" cast(sum(a.Amount)/(case when @ic=0 then 1 else 1.6 end)   as numeric(16,2)) as Amount,    ");
            a.Append(" cast(sum(a.discount+isnull(a.scheme,0)+isnull(a.rd,0)+isnull(a.extra,0))/(case when @ic=0 then 1 else 1.6 end)  as numeric(16,2)) as Discount,    ");
            // Like the per-supplier Vat column, this total includes free_vat, as does Net below.
            a.Append(" cast(sum(a.vat+ isnull(a.free_vat,0) +ISNULL(VATADJUST,0)) /(case when @ic=0 then 1 else 1.6 end)  as numeric(16,2))  as Vat,    ");
            // Adjust is rounded to two decimals here but to five in the per-supplier rows, so the
            // grand total can differ slightly from the sum of those rows.
            a.Append(" cast(sum( isnull(a.adjust,0) )/(case when @ic=0 then 1 else 1.6 end)  as numeric(16,2))  as Adjust,    ");
            a.Append(" cast( sum(a.cc_charge)/(case when @ic=0 then 1 else 1.6 end)  as numeric(16,2))  as Cc_Charge,    ");
            a.Append(" cast( sum(a.cc_Free)/(case when @ic=0 then 1 else 1.6 end)  as numeric(16,2)) as Cc_Free,    ");
            // Net adds excise and free_vat on top of the returned columns. a.DISCOUNT and a.VAT
            // have no ISNULL, so a row with NULL in either drops out of this sum.
            a.Append(" cast( sum(a.amount+a.cc_charge+a.cc_free+isnull(a.excise,0)-a.DISCOUNT+a.VAT+isnull(a.free_vat,0)+   ");
            a.Append("  ISNULL(A.VATADJUST,0)+isnull(a.adjust,0)-isnull(a.scheme,0)-isnull(a.rd,0)-isnull(extra,0) )/(case when @ic=0 then 1 else 1.6 end) as numeric(16,2))  as NET    ");
            a.Append("  from purch a    ");
            a.Append("  where a.ddate between @init and  @final  and a.firm= case when @firm=0 then a.firm else @firm end    ");
            a.Append("  and a.salestype IN ( 'PU'  ,  'NE', 'NP', 'NF'  )     ");
            a.Append("  end   ");

            try
            {
                DapperHelper.ExecuteSqlStatement(a.ToString());
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseSummarySum", 1, "Success", "api/SupplierwisePurchaseSummarySum", 793);
            }
            
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_SupplierwisePurchaseSummarySum", 0, ex.Message, "api/SupplierwisePurchaseSummarySum", 793);
            }
        }
        #endregion

    }
}
