/*
 * Installs two stored procedures over the drafts table: a per-date summary of amount, commission
 * and net total, and a single-row grand total. DropProc must run before the create methods, since
 * CREATE PROC fails when the procedure already exists. Each create method sends its batch through
 * DapperHelper and logs the result with SharedModify.PostModifyLog under the number 905, while
 * DropProc only prints its errors.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DraftReceipt
{
    public class DatewiseDraftReceiptSummaryModify
    {
        /// <summary>
        /// Each of the two drops is wrapped in its own try, so one failure doesn't stop the other
        /// drop.
        /// </summary>
        public void DropProc()
        {
            var sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DatewiseDraftReceiptSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DatewiseDraftReceiptSummary   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DatewiseDraftReceiptSum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DatewiseDraftReceiptSum   ");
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
        /// Returns one row per date in the range, each carrying the matching bs_date from the
        /// calendar table, which is null if the date has no calendar row.
        /// </summary>
        public void DatewiseDraftReceiptSummary()
        {
            var sb = new StringBuilder();
            sb.Append(" create proc sp_DatewiseDraftReceiptSummary @init datetime, @final datetime, @firm int   ");
            sb.Append(" as begin   ");
            // Total is amount minus commission, summed per date; for example, amounts of 1000.00
            // and 500.00 with commissions of 25.00 and 10.00 give amount 1500.00, commission 35.00
            // and Total 1465.00.
            sb.Append(" select a.ddate,b.bs_date, cast(sum(a.amount) as numeric(16, 2)) as amount, cast(sum(a.commission) as numeric(16, 2)) commission, cast(sum(a.amount-a.commission) as numeric(16, 2)) Total     ");
            sb.Append("  from drafts a left join calendar b on a.ddate=b.ad_date    ");
            // Passing 0 for @firm turns the firm filter off.
            sb.Append("  where a.ddate between @init and @final and a.firm=case when @firm=0 then a.firm else @firm end    ");
            sb.Append("  group by a.ddate, b.bs_date order by a.ddate   ");
            sb.Append("  end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DatewiseDraftReceiptSummary", 1, "Success", "api/DatewiseDraftReceiptSummary", 905);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DatewiseDraftReceiptSummary", 0, e.Message, "api/DatewiseDraftReceiptSummary", 905);
            }
        }

        public void DatewiseDraftReceiptSum()
        {
            var sb = new StringBuilder();
            sb.Append("    ");
            sb.Append("    ");
            sb.Append(" CREATE proc  sp_DatewiseDraftReceiptSum @init datetime, @final datetime, @firm int, @comp_code int, @pt_code int   ");
            sb.Append(" as begin   ");
            sb.Append(" select   ");
            // The three sums have no isnull, so all three come back null when no draft matches.
            sb.Append(" cast(sum(a.amount) as numeric(16, 2)) as amount,    ");
            sb.Append(" cast(sum(a.commission) as numeric(16, 2)) as commission,    ");
            // The total is computed row by row as amount minus commission before summing, which
            // gives the same result as subtracting the two sums.
            sb.Append(" cast(sum(a.amount-a.commission) as numeric(16, 2)) as total    ");
            sb.Append(" from drafts a where   ");
            sb.Append("  a.ddate between @init and @final    ");
            sb.Append("  and a.firm=case when @firm = 0 then a.firm else @firm end   ");
            sb.Append("  and a.comp_code=case when @comp_code = 0 then a.comp_code else @comp_code end   ");
            sb.Append("  and a.pt_code=case when @pt_code = 0 then a.pt_code else @pt_code end   ");
            sb.Append(" end   ");
            sb.Append("    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DatewiseDraftReceiptSum", 1, "Success", "api/DatewiseDraftReceiptSum", 905);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DatewiseDraftReceiptSum", 0, e.Message, "api/DatewiseDraftReceiptSum", 905);
            }

        }
    }
}
