/*
 * Creates two SQL Server procedures that total purchase-return line values by manufacturing
 * company for one firm over a date range. Each pretdet line is valued at qty*i_price and linked
 * through drug to cmplist. sp_CompanywisePurchaseReturnSummaryFromPredet gives one row per
 * company, and sp_CompanywisePurchaseReturnSumFromPredet gives the overall total. DropProc must
 * run before the CREATE methods, since CREATE fails on an existing name.
 */
using System;
using System.Linq;
using System.Text;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.PurchaseReturn
{
    public class CompanywisePurchaseReturnSummaryFromPretdetModify
    {
        #region Drop  sp

        /// <summary>
        /// Each drop is guarded by an existence check on a name containing the procedure name.
        /// Errors from either execution are only written to the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder a = new System.Text.StringBuilder();

            a.Append(" if exists (select name from sys.procedures ");
            a.Append(" where (name like '%sp_CompanywisePurchaseReturnSummaryFromPredet%' ) ");
            a.Append(" ) ");
            a.Append(" begin ");
            a.Append(" drop proc sp_CompanywisePurchaseReturnSummaryFromPredet   ");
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
            a.Append(" if exists (select name from sys.procedures ");
            a.Append(" where (name like '%sp_CompanywisePurchaseReturnSumFromPredet%' ) ");
            a.Append(" ) ");
            a.Append(" begin ");
            a.Append(" drop proc sp_CompanywisePurchaseReturnSumFromPredet   ");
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

        #region sp_CompanywisePurchaseReturnSummaryFromPredet execute
        /// <summary>
        /// Sends the CREATE for the per-company summary. Success or failure is logged through
        /// PostModifyLog with status 1 or 0, using the same numeric tag as the totals procedure.
        /// </summary>
        public void CompanywisePurchaseReturnSummaryFromPredet()
        {
            StringBuilder a = new StringBuilder();

            a.Append("    ");
            a.Append("  create proc sp_CompanywisePurchaseReturnSummaryFromPredet @init datetime, @final datetime, @firm int   ");
            a.Append("  as   ");
            a.Append("  begin   ");
            // The product is summed first and then cast, so rounding to two decimals happens once
            // per company: for example, lines of 10×2.555 and 4×1.25 give 25.55 + 5 = 30.55. Lines
            // whose drug or company is not found fall into a single group with NULL compcode and
            // compname.
            a.Append("  select c.compcode, c.compname, cast(sum(a.qty*a.i_price) as numeric(16, 2)) as amount    ");
            a.Append("  from pretdet a    ");
            a.Append("  left join drug b on a.md_code=b.md_code    ");
            a.Append("  left join cmplist c on b.compcode=c.compcode    ");
            // Firm is an exact match here, so 0 does not select all firms.
            a.Append("  where a.ddate between @init and @final and a.firm=@firm   ");
            a.Append("  group by c.compcode, c.compname order by c.compname   ");
            a.Append("  end   ");
          
            try
            {
                DapperHelper.ExecuteSqlStatement(a.ToString());
                SharedModify.PostModifyLog("sp_CompanywisePurchaseReturnSummaryFromPredet", 1, "Success", "api/CompanywisePurchaseReturnSummaryFromPredet", 811);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseReturnSummaryFromPredet", 0, ex.Message, "api/CompanywisePurchaseReturnSummaryFromPredet", 811);
            }
        }

        #endregion


        #region sp_CompanywisePurchaseReturnSumFromPredet 
        /// <summary>
        /// Creates the grand-total procedure, which uses the same filter as the per-company summary
        /// but has no grouping, and logs the outcome the same way.
        /// </summary>
        public void CompanywisePurchaseReturnSumFromPredet()
        {
           StringBuilder a = new StringBuilder();

            a.Append("    ");
            a.Append(" create  proc sp_CompanywisePurchaseReturnSumFromPredet @init datetime, @final datetime, @firm int   ");
            a.Append(" as   ");
            a.Append(" begin   ");
            // The two left joins neither filter rows nor supply columns, so every pretdet line in
            // the date range for the firm counts, including lines with no matching drug.
            a.Append(" select cast(sum(a.qty*a.i_price) as numeric(16, 2)) as amount     ");
            a.Append("  from pretdet a    ");
            a.Append("  left join drug b on a.md_code=b.md_code    ");
            a.Append("  left join cmplist c on b.compcode=c.compcode    ");
            a.Append("  where a.ddate between @init and @final and a.firm=@firm   ");
            a.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(a.ToString());
                SharedModify.PostModifyLog("sp_CompanywisePurchaseReturnSumFromPredet", 1, "Success", "api/CompanywisePurchaseReturnSumFromPredet", 811);
            }

            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseReturnSumFromPredet", 0, ex.Message, "api/CompanywisePurchaseReturnSumFromPredet", 811);
            }
        }

        #endregion
    }
}
