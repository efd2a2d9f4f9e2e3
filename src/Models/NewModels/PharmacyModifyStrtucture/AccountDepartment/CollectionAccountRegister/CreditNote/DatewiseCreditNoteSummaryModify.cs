/*
 * Installs two stored procedures over credit notes whose salestype is 'CR'. One returns a total
 * for each date in the range, along with that date's bs_date from the calendar table. The other
 * returns a single total and can also be narrowed to one party. DropProc runs first so the CREATE
 * PROC statements do not fail on existing names. Each create logs success or failure through
 * SharedModify.PostModifyLog, and exceptions are printed and logged but not rethrown.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CreditNote
{
    public class DatewiseCreditNoteSummaryModify
    {
        /// <summary>
        /// Removes both procedures before they are recreated. Each drop is guarded by an exists
        /// check, and a failed drop is only written to the console.
        /// </summary>
        public void DropProc()
        { 

            System.Text.StringBuilder dropProc = new System.Text.StringBuilder();
            dropProc.Append(" if exists (select name from sys.procedures ");
            dropProc.Append(" where (name like '%sp_DatewiseCreditNoteSummary%' ) ");
            dropProc.Append(" ) ");
             dropProc.Append(" begin ");
             dropProc.Append(" drop proc sp_DatewiseCreditNoteSummary   ");
             dropProc.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(dropProc.ToString(), null);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
            }


            dropProc.Append(" if exists (select name from sys.procedures ");
            dropProc.Append(" where (name like '%sp_DatewiseCreditNoteSum%' ) ");
            dropProc.Append(" ) ");
            dropProc.Append(" begin ");
            dropProc.Append(" drop proc sp_DatewiseCreditNoteSum   ");
            dropProc.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(dropProc.ToString(), null);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
            }
        }

        public void DatewiseCreditNoteSummary()
        { 
            System.Text.StringBuilder summary = new System.Text.StringBuilder();
            summary.Append(" create proc sp_DatewiseCreditNoteSummary @init datetime, @final datetime, @firm int   ");
            summary.Append(" as   ");
            summary.Append(" begin   ");
            // Rows are grouped by date, so three notes on one day for 100, 250 and 50 become one
            // row with amount 400.00. Because calendar is left joined, a date missing from
            // calendar still appears, with a NULL bs_date.
            summary.Append(" select a.ddate,b.bs_date, cast(sum(a.amount) as numeric(16, 2)) as amount    ");
            summary.Append("  from crnote a left join calendar b on a.ddate=b.ad_date    ");
            summary.Append("  where a.ddate between @init and @final   ");
            // @firm 0 means every firm, because the CASE then compares a.firm with itself. Any
            // other value keeps only that firm.
            summary.Append("  and a.firm= case when @firm = 0 then a.firm else @firm end   ");
            summary.Append("  and a.salestype='CR'   ");
            summary.Append("  group by a.ddate, b.bs_date order by a.ddate   ");
            summary.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(summary.ToString(), null);
                SharedModify.PostModifyLog("sp_DatewiseCreditNoteSummary", 1, "Success", "api/DatewiseCreditNoteSummary", 921);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
                SharedModify.PostModifyLog("sp_DatewiseCreditNoteSummary", 0, exp.Message, "api/DatewiseCreditNoteSummary", 921);
            }
        }

        public void DatewiseCreditNoteSum()
        { 
        System.Text.StringBuilder sum = new System.Text.StringBuilder();
        sum.Append("    ");
        sum.Append("    ");
        sum.Append(" CREATE proc sp_DatewiseCreditNoteSum @init datetime, @final datetime, @firm int, @pt_code int   ");
        sum.Append(" as begin   ");
        sum.Append(" select cast(sum(a.amount) as numeric(16, 2)) as amount    ");
        sum.Append("  from crnote a where a.ddate between @init and @final   ");
        sum.Append("  and a.firm=case when @firm = 0 then a.firm else @firm end   ");
        sum.Append("  and a.pt_code=case when @pt_code = 0 then a.pt_code else @pt_code end     ");
        sum.Append("  and a.salestype='CR'    ");
        sum.Append(" end   ");
        sum.Append("    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sum.ToString(), null);
                SharedModify.PostModifyLog("sp_DatewiseCreditNoteSum", 1, "Success", "api/DatewiseCreditNoteSum", 921);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
                SharedModify.PostModifyLog("sp_DatewiseCreditNoteSum", 0, exp.Message, "api/DatewiseCreditNoteSum", 921);
            }
        }
    }
}
