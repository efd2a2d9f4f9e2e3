/*
 * Recreates two SQL Server report procedures over the sector, ac_code and drafts tables. One
 * totals draft amounts and commissions per sector; the other returns the same totals as a single
 * row. DropProc must run before AreawiseDraftReceiptSummary and AreawiseDraftReceiptSum, because
 * CREATE PROC fails when a procedure of that name already exists. Such a failure is caught,
 * printed and logged with status 0. Each method builds its statement in a StringBuilder and runs
 * it once through DapperHelper.ExecuteSqlStatement with no parameters.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Data.SqlClient;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DraftReceipt
{
    public class AreawiseDraftReceiptSummaryModify
    {
        /// <summary>
        /// Each drop runs in its own try block, so if the first drop fails the second still runs.
        /// Drop errors are only printed to the console and are not logged.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append(" if exists (select name from sys.procedures ");
            // The LIKE test passes for any procedure whose name contains this text, but the drop
            // names the procedure exactly. If only a longer matching name exists, the drop raises
            // an error, which the catch prints.
            sqlQuery.Append(" where (name like '%sp_AreawiseDraftReceiptSummary%' ) ");
            sqlQuery.Append(" ) ");
            sqlQuery.Append(" begin ");
            sqlQuery.Append(" drop proc sp_AreawiseDraftReceiptSummary   ");
            sqlQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
            // Clear lets the builder be reused; without it, the second statement would be appended
            // after the first.
            sqlQuery.Clear();
            sqlQuery.Append(" if exists (select name from sys.procedures ");
            // This pattern also matches sp_AreawiseDraftReceiptSummary. If that procedure survived
            // the first block and this one is absent, the drop errors and the catch prints the
            // error.
            sqlQuery.Append(" where (name like '%sp_AreawiseDraftReceiptSum%' ) ");
            sqlQuery.Append(" ) ");
            sqlQuery.Append(" begin ");
            sqlQuery.Append(" drop proc sp_AreawiseDraftReceiptSum   ");
            sqlQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }
        }
        public void AreawiseDraftReceiptSummary()
        {
            StringBuilder sqlQuery = new StringBuilder();
            sqlQuery.Append("  create proc sp_AreawiseDraftReceiptSummary @init datetime, @final datetime,@firm int, @comp_code int, @search varchar(30)   ");
            sqlQuery.Append("  as   ");
            sqlQuery.Append("  begin   ");
            sqlQuery.Append("  select a.sect_code, a.sector,   ");
            // isnull turns a null sum into 0, and the cast fixes two decimals, so a total of
            // 1234.5 comes back as 1234.50.
            sqlQuery.Append("  cast(isnull( sum(c.amount),0) as numeric(16, 2)) as amount,    ");
            sqlQuery.Append("  cast(isnull( sum(c.commission),0) as numeric(16, 2)) as discount,    ");
            // Net is the constant 0.00 in every row and is not computed from amount and discount.
            sqlQuery.Append("  0.00 as Net    ");
            sqlQuery.Append("  from sector a    ");
            sqlQuery.Append("  left join ac_code b on a.sect_code=b.sect_code    ");
            sqlQuery.Append("  left join drafts c on b.ac_code=c.pt_code    ");
            // A @firm of 0 makes the test compare c.firm with itself, so every non-null firm
            // passes; any other value keeps only that firm. Because these tests are on drafts
            // columns, sectors with no draft in the date range do not appear in the result.
            sqlQuery.Append("  where c.ddate between @init and @final and c.firm=case when @firm = 0 then c.firm else @firm end   ");
            // An empty @search gives the pattern '%%', which matches every non-null sector name.
            sqlQuery.Append("  and a.sector like '%'+@search+'%'   ");
            sqlQuery.Append("  and c.comp_code=case when @comp_code = 0 then c.comp_code else @comp_code end   ");
            sqlQuery.Append("  group by a.sect_code, a.sector   ");
            sqlQuery.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
                SharedModify.PostModifyLog("sp_AreawiseCashReceiptSummary", 1, "Success", "api/AreawiseDraftReceiptSummary", 908);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_AreawiseCashReceiptSummary", 0, e.Message, "api/AreawiseDraftReceiptSummary", 908);
            }
        }
        public void AreawiseDraftReceiptSum()
        {
            StringBuilder sqlQuery = new StringBuilder();
            // Uses the same joins and filters as the per-sector procedure but has no group by. It
            // therefore always returns exactly one row: the grand totals, or 0.00 for both when
            // nothing matches.
            sqlQuery.Append(" create proc sp_AreawiseDraftReceiptSum @init datetime, @final datetime,@firm int, @comp_code int, @search varchar(30)   ");
            sqlQuery.Append("  as   ");
            sqlQuery.Append("  begin   ");
            sqlQuery.Append("  select    ");
            sqlQuery.Append("  cast(isnull( sum(c.amount),0) as numeric(16, 2)) as amount,    ");
            sqlQuery.Append("  cast(isnull( sum(c.commission),0) as numeric(16, 2)) as discount,    ");
            sqlQuery.Append("  0.00 as Net    ");
            sqlQuery.Append("  from sector a    ");
            sqlQuery.Append("  left join ac_code b on a.sect_code=b.sect_code    ");
            sqlQuery.Append("  left join drafts c on b.ac_code=c.pt_code    ");
            sqlQuery.Append("  where c.ddate between @init and @final and c.firm=case when @firm = 0 then c.firm else @firm end   ");
            sqlQuery.Append("  and a.sector like '%'+@search+'%'   ");
            sqlQuery.Append("  and c.comp_code=case when @comp_code = 0 then c.comp_code else @comp_code end   ");
            sqlQuery.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sqlQuery.ToString(), null);
                SharedModify.PostModifyLog("sp_AreawiseDraftReceiptSum", 1, "Success", "api/AreawiseDraftReceiptSum", 908);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_AreawiseDraftReceiptSum", 0, e.Message, "api/AreawiseDraftReceiptSum", 908);
            }
        }
    }
}
