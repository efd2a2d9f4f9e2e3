/*
 * Installs two stored procedures over the drnote table: one that returns date-by-date debit-note
 * totals, and one that returns a single total that can also be filtered by party code. DropProc
 * removes existing copies first, because each CREATE PROC fails if the name is already taken. Each
 * create method runs its batch through DapperHelper and records the outcome with
 * SharedModify.PostModifyLog, using the number 913 for both.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DebitNote
{
    public class DatewiseDebitNoteSummaryModify
    {
        /// <summary>
        /// Performs two independent drop attempts; an exception in either is printed, and the
        /// method carries on.
        /// </summary>
        public void DropProc()
        {
            var sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_DatewiseDebitNoteSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DatewiseDebitNoteSummary   ");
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
            sb.Append(" where (name like '%sp_DatewiseDebitNoteSum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_DatewiseDebitNoteSum   ");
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
        /// The summary takes only a date range and a firm, with no company or party filter.
        /// </summary>
        public void DatewiseDebitNoteSummary()
        {
            var sb = new StringBuilder();
            sb.Append(" create proc sp_DatewiseDebitNoteSummary @init datetime, @final datetime, @firm int   ");
            sb.Append(" as begin   ");
            // Groups by date and also by the calendar's bs_date for that date. The left join keeps
            // dates that have no calendar row, with bs_date returned as null, and the rows are
            // ordered by ddate.
            sb.Append(" select a.ddate,b.bs_date, cast(sum(a.amount) as numeric(16,2)) as amount    ");
            sb.Append("  from drnote a left join calendar b on a.ddate=b.ad_date    ");
            sb.Append("  where a.ddate between @init and @final   ");
            // A @firm of 0 leaves the firm unfiltered, because a.firm is compared with itself.
            sb.Append("  and a.firm=case when @firm = 0 then a.firm else @firm end   ");
            sb.Append("  group by a.ddate, b.bs_date order by a.ddate   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DatewiseDebitNoteSummary", 1, "Success", "api/DatewiseDebitNoteSummary", 913);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DatewiseDebitNoteSummary", 0, e.Message, "api/DatewiseDebitNoteSummary", 913);
            }
        }

        /// <summary>
        /// sp_DatewiseDebitNoteSum returns one row with the total over the range, not one row per
        /// date.
        /// </summary>
        public void DatewiseDebitNoteSum()
        {
            var sb = new StringBuilder();
            sb.Append("    ");
            sb.Append("    ");
            sb.Append(" CREATE proc sp_DatewiseDebitNoteSum @init datetime, @final datetime, @firm int, @pt_code int   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            // There is no isnull here, so when no drnote row matches, the single row's amount is
            // null rather than 0.
            sb.Append(" select cast(sum(a.amount) as numeric(16, 2)) as amount    ");
            sb.Append(" from drnote a    ");
            sb.Append("  where a.ddate between @init and @final    ");
            sb.Append("  and a.firm=case when @firm = 0 then a.firm else @firm end    ");
            // A @pt_code of 0 includes every party; a non-zero value limits the total to that
            // party's notes.
            sb.Append("  and a.pt_code=case when @pt_code = 0 then a.pt_code else @pt_code end    ");
            sb.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_DatewiseDebitNoteSum", 1, "Success", "api/DatewiseDebitNoteSum", 913);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_DatewiseDebitNoteSum", 0, e.Message, "api/DatewiseDebitNoteSum", 913);
            }
        }
    }
}
