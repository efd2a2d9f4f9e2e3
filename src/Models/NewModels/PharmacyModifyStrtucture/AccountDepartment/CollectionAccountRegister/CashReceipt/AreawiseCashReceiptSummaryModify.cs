/*
 * Installs two SQL Server stored procedures that report receipt totals by sector over a date
 * range. The first returns one row per sector; the second returns a single grand-total row under
 * the same filters. Each procedure's text is built in a StringBuilder and sent through
 * DapperHelper.ExecuteSqlStatement, and the outcome is logged through SharedModify.PostModifyLog:
 * 1 with "Success", or 0 with the exception message. DropProc has to run before the two create
 * methods, because CREATE PROC fails for a name that already exists and that failure is only
 * caught and logged.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CashReceipt
{
    public class AreawiseCashReceiptSummaryModify
    {
        /// <summary>
        /// Removes the existing report procedures so they can be recreated. Each block checks
        /// sys.procedures with a LIKE pattern before dropping, and a failure is only written to the
        /// console, never rethrown.
        /// </summary>
        public void DropProc()
        { 

            System.Text.StringBuilder dropProc = new System.Text.StringBuilder();
            dropProc.Append(" if exists (select name from sys.procedures ");
            dropProc.Append(" where (name like '%sp_AreawiseCashReceiptSummary%' ) ");
            dropProc.Append(" ) ");
             dropProc.Append(" begin ");
             dropProc.Append(" drop proc sp_AreawiseCashReceiptSummary   ");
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
            dropProc.Append(" where (name like '%sp_AreawiseCashReceiptSum%' ) ");
            dropProc.Append(" ) ");
            dropProc.Append(" begin ");
            dropProc.Append(" drop proc sp_AreawiseCashReceiptSum   ");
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

        public void AreawiseCashReceiptSummary()
        {
            System.Text.StringBuilder summary = new System.Text.StringBuilder();
            // CREATE PROC must start its batch, so the string holds nothing but the procedure
            // definition. The caller passes no parameters here; the @ names are parameters of the
            // procedure itself.
            summary.Append("  create proc sp_AreawiseCashReceiptSummary @init datetime, @final datetime,@firm int, @comp_code int, @search varchar(30)   ");
            summary.Append("  as begin   ");
            // The sums are taken per sector, and ISNULL turns a NULL sum into 0. Net adds discount
            // to amount, so a sector with amount 900 and discount 100 gives Net 1000.00, cast to
            // two decimal places.
            summary.Append("  select a.sect_code, a.sector, cast(isnull( sum(c.amount),0) as numeric(16, 2)) as amount,    ");
            summary.Append("  isnull( sum(c.discount),0) as discount,    ");
            summary.Append("  cast(isnull( sum(c.amount),0) + isnull( sum(c.discount),0) as numeric(16, 2)) as Net    ");
            summary.Append("  from sector a    ");
            summary.Append("  left join ac_code b on a.sect_code=b.sect_code    ");
            summary.Append("  left join rbook c on b.ac_code=c.pt_code    ");
            // @firm and @comp_code use 0 to mean no filter, because the CASE then compares the
            // column with itself. With @firm 0 every firm passes; with @firm 2 only firm 2 passes.
            // A row whose column is NULL fails both forms.
            summary.Append("  where c.ddate between @init and @final and c.firm= case when @firm = 0 then c.firm else @firm end   ");
            // @search matches anywhere in the sector name. A NULL @search makes the whole pattern
            // NULL, so no rows come back.
            summary.Append("  and a.sector like '%'+@search+'%'   ");
            summary.Append("   and c.comp_code=case when @comp_code = 0 then c.comp_code else @comp_code end   ");
            summary.Append("  group by a.sect_code, a.sector    ");
            summary.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(summary.ToString(), null);
                SharedModify.PostModifyLog("sp_AreawiseCashReceiptSummary", 1, "Success", "api/AreawiseCashReceiptSummary", 900);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
                SharedModify.PostModifyLog("sp_AreawiseCashReceiptSummary", 0, exp.Message, "api/AreawiseCashReceiptSummary", 900);
            }
        }

        /// <summary>
        /// Uses the same joins and filters as sp_AreawiseCashReceiptSummary but has no GROUP BY, so
        /// it returns one total row for the whole filtered set. The two procedures therefore agree
        /// on totals as long as their WHERE clauses are kept identical.
        /// </summary>
        public void AreawiseCashReceiptSum()
        {
            System.Text.StringBuilder sum = new System.Text.StringBuilder();
            sum.Append("  create proc sp_AreawiseCashReceiptSum @init datetime, @final datetime,@firm int, @comp_code int, @search varchar(30)   ");
            sum.Append("  as begin   ");
            sum.Append("  select cast(isnull( sum(c.amount),0) as numeric(16, 2)) as amount,    ");
            sum.Append("  isnull( sum(c.discount),0) as discount,    ");
            sum.Append("  cast(isnull( sum(c.amount),0) + isnull( sum(c.discount),0) as numeric(16, 2)) as Net    ");
            sum.Append("  from sector a    ");
            sum.Append("  left join ac_code b on a.sect_code=b.sect_code    ");
            sum.Append("  left join rbook c on b.ac_code=c.pt_code    ");
            sum.Append("  where c.ddate between @init and @final and c.firm= case when @firm = 0 then c.firm else @firm end   ");
            sum.Append("  and a.sector like '%'+@search+'%'   ");
            sum.Append("  and c.comp_code=case when @comp_code = 0 then c.comp_code else @comp_code end   ");
            sum.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sum.ToString(), null);
                SharedModify.PostModifyLog("sp_AreawiseCashReceiptSum", 1, "Success", "api/AreawiseCashReceiptSum", 900);
            }
            catch (Exception exp)
            {
                Console.Write("Error info:" + exp.Message);
                SharedModify.PostModifyLog("sp_AreawiseCashReceiptSum", 0, exp.Message, "api/AreawiseCashReceiptSum", 900);
            }
        }
    }
}
