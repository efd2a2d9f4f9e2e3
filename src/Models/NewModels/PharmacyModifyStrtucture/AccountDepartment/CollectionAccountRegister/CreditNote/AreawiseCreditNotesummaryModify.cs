/*
 * Creates two SQL Server stored procedures that report credit-note amounts by sector over a date
 * range. One groups the amounts per sector and the other returns a single total, and both are
 * created by sending CREATE PROC text through DapperHelper. DropProc removes both procedures and
 * must run before the two create methods, because CREATE PROC fails when a procedure of that name
 * already exists. SQL errors are caught and written to the console. The create methods also post a
 * modify log entry, with status 1 on success or 0 with the error message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CreditNote
{
    public class AreawiseCreditNotesummaryModify
    {
        /// <summary>
        /// The summary procedure is dropped before the total one. The pattern
        /// '%sp_AreawiseCreditNoteSum%' also matches sp_AreawiseCreditNoteSummary, so while that
        /// procedure still exists the second check would pass and the drop of
        /// sp_AreawiseCreditNoteSum would fail if that one is absent.
        /// </summary>
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_AreawiseCreditNoteSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_AreawiseCreditNoteSummary   ");
            sb.Append(" end ");
            try
            {
                // A failed drop is only written to the console, so the second block still runs.
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_AreawiseCreditNoteSum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_AreawiseCreditNoteSum   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }
        public void AreawiseCreditNoteSummary()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create proc sp_AreawiseCreditNoteSummary @init datetime, @final datetime, @firm int, @comp_code int, @search varchar(30)   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append("  select    ");
            // Amounts are summed per sector and cast to numeric(16,2). Discount and Net are the
            // constant 0.00 on every row.
            sb.Append("  a.sect_code, a.sector, cast(isnull( sum(c.amount),0) as numeric(16, 2)) as amount,    ");
            sb.Append("  0.00 as discount,    ");
            sb.Append("  0.00 as Net    ");
            sb.Append("  from sector a    ");
            sb.Append("  left join ac_code b on a.sect_code=b.sect_code    ");
            sb.Append("  left join crnote c on b.ac_code=c.pt_code    ");
            sb.Append("  where c.ddate between @init and @final    ");
            // With @firm = 0 the test becomes c.firm = c.firm, which keeps every row whose firm is
            // not null; any other value keeps that firm only.
            sb.Append("  and c.firm = case when @firm = 0 then c.firm else @firm end   ");
            // An empty @search matches every non-null sector name; a null @search makes the
            // pattern null and matches nothing.
            sb.Append("  and a.sector like '%'+@search+'%'   ");
            sb.Append("  and c.salestype='CR'    ");
            sb.Append("  and c.comp_code=case when @comp_code = 0 then c.comp_code else @comp_code end   ");
            sb.Append("  group by a.sect_code, a.sector   ");
            sb.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                // Success is logged only after CREATE PROC succeeds; the catch logs status 0 with
                // the SQL error text, the same route and the same number.
                SharedModify.PostModifyLog("sp_AreawiseCreditNoteSummary", 1, "Success", "api/AreawiseCreditNoteSummary", 924);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_AreawiseCreditNoteSummary", 0, ex.Message, "api/AreawiseCreditNoteSummary", 924);
            }
        }
        /// <summary>
        /// Uses the same filters without GROUP BY, so the procedure returns one row whose amount is
        /// the total over all matching sectors, or 0.00 when no credit note matches.
        /// </summary>
        public void AreawiseCreditNoteSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create proc sp_AreawiseCreditNoteSum @init datetime, @final datetime, @firm int, @comp_code int, @search varchar(30)   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            sb.Append(" select cast(isnull( sum(c.amount),0) as numeric(16, 2)) as amount,    ");
            sb.Append("  0.00 as discount,    ");
            sb.Append("  0.00 as Net    ");
            sb.Append("  from sector a    ");
            sb.Append("  left join ac_code b on a.sect_code=b.sect_code    ");
            sb.Append("  left join crnote c on b.ac_code=c.pt_code    ");
            sb.Append(" where c.ddate between @init and @final    ");
            sb.Append("  and c.firm = case when @firm = 0 then c.firm else @firm end   ");
            sb.Append("  and a.sector like '%'+@search+'%'   ");
            sb.Append("  and c.salestype='CR'    ");
            sb.Append("  and c.comp_code=case when @comp_code = 0 then c.comp_code else @comp_code end   ");
            sb.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_AreawiseCreditNoteSum", 1, "Success", "api/AreawiseCreditNoteSum", 924);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_AreawiseCreditNoteSum", 0, ex.Message, "api/AreawiseCreditNoteSum", 924);
            }
        }
    }
}
