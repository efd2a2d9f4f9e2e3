/*
 * Installs two SQL Server stored procedures that total purchase value from purcdet line rows for
 * one firm over a date range: one grouped by company, one as a single grand total. DropProc
 * removes both procedures and must run before the two create methods, because CREATE PROC fails
 * when a procedure of that name already exists. Each SQL text goes through
 * DapperHelper.ExecuteSqlStatement as its own batch. Drop failures are only written to the
 * console, while create outcomes are also recorded through SharedModify.PostModifyLog with status
 * 1 or 0.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    public class CompanywisePurchaseSummaryFromPurcdetModify
    {
        /// <summary>
        /// Runs two guarded drops in sequence. Each drop has its own try, so an error in the first
        /// still lets the second run.
        /// </summary>
        public void DropProc()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();

            // The existence check is a substring LIKE match on sys.procedures, while the drop
            // names the exact procedure. Guarding the drop keeps a first run, where nothing exists
            // yet, from raising an error.
            ModifiedTableQuery.Append(" if exists (select name from sys.procedures ");
            ModifiedTableQuery.Append(" where (name like '%sp_CompanywisePurchaseSummaryGet%' ) ");
            ModifiedTableQuery.Append(" ) ");
            ModifiedTableQuery.Append(" begin ");
            ModifiedTableQuery.Append(" drop proc sp_CompanywisePurchaseSummaryGet   ");
            ModifiedTableQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
            }
            // Clear reuses the same builder; without it the second batch would still contain the
            // first statement.
            ModifiedTableQuery.Clear();
            ModifiedTableQuery.Append(" if exists (select name from sys.procedures ");
            ModifiedTableQuery.Append(" where (name like '%sp_CompanywisePurchaseSummarySumGet%' ) ");
            ModifiedTableQuery.Append(" ) ");
            ModifiedTableQuery.Append(" begin ");
            ModifiedTableQuery.Append(" drop proc sp_CompanywisePurchaseSummarySumGet   ");
            ModifiedTableQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
            }
        }
        /// <summary>
        /// Creates sp_CompanywisePurchaseSummaryGet. On success it logs status 1 with "Success"; on
        /// failure it logs status 0 with the exception message. Both entries carry the API route
        /// and numeric code used for this report.
        /// </summary>
        public void CompanywisePurchaseSummaryGet()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();

            ModifiedTableQuery.Append("  CREATE proc sp_CompanywisePurchaseSummaryGet @init datetime,@final datetime,@firm int    ");
            ModifiedTableQuery.Append("  as   ");
            ModifiedTableQuery.Append("  begin   ");
            // Amount per company is the sum of qty times i_price over matching lines. For example,
            // lines of 10 at 2.50 and 4 at 5.00 give 45.00.
            ModifiedTableQuery.Append("  select c.compcode, c.compname, sum(a.qty*a.i_price) as amount    ");
            ModifiedTableQuery.Append("  from purcdet a    ");
            // The left joins keep purchase lines whose drug or company is not found. Those lines
            // fall into one group with NULL compcode and compname, which sorts first under ORDER
            // BY compname.
            ModifiedTableQuery.Append("  left join drug b on a.md_code=b.md_code    ");
            ModifiedTableQuery.Append("  left join cmplist c on b.compcode=c.compcode    ");
            // BETWEEN includes both ends of the range, and only lines of the given firm are
            // counted.
            ModifiedTableQuery.Append("  where a.ddate between @init and @final and a.firm=@firm   ");
            ModifiedTableQuery.Append("  group by c.compcode, c.compname order by c.compname    ");
            ModifiedTableQuery.Append("  end    ");

            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseSummaryGet", 1, "Success", "api/CompanywisePurchaseSummaryGet", 797);

            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseSummaryGet", 0, exception.Message, "api/CompanywisePurchaseSummaryGet", 797);

            }
        }

        /// <summary>
        /// Creates sp_CompanywisePurchaseSummarySumGet with the same three parameters as the
        /// grouped procedure, and logs the outcome the same way.
        /// </summary>
        public void CompanywisePurchaseSummarySumGet()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();
            ModifiedTableQuery.Append("    ");
            ModifiedTableQuery.Append("  create  proc sp_CompanywisePurchaseSummarySumGet @init datetime,@final datetime,@firm int    ");
            ModifiedTableQuery.Append("  as   ");
            ModifiedTableQuery.Append("  begin   ");
            // Uses the same joins and filter as the grouped procedure but has no GROUP BY. It
            // returns one row whose amount equals the sum of the per-company amounts, or NULL when
            // no line matches.
            ModifiedTableQuery.Append(" select sum(a.qty*a.i_price) as amount     ");
            ModifiedTableQuery.Append("  from purcdet a    ");
            ModifiedTableQuery.Append("  left join drug b on a.md_code=b.md_code    ");
            ModifiedTableQuery.Append("  left join cmplist c on b.compcode=c.compcode    ");
            ModifiedTableQuery.Append("  where a.ddate between @init and @final and a.firm=@firm   ");
            ModifiedTableQuery.Append("  end  ");

            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseSummarySumGet", 1, "Success", "api/CompanywisePurchaseSummarySumGet", 797);

            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseSummarySumGet", 0, exception.Message, "api/CompanywisePurchaseSummarySumGet", 797);

            }
        }
    }
}
