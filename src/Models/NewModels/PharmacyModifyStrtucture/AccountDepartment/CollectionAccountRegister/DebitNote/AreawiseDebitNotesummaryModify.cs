/*
 * Installs two stored procedures that report debit-note amounts grouped by sector, plus a grand
 * total over the same filters. DropProc removes any existing copies, and then
 * AreawiseDebitNoteSummary and AreawiseDebitNoteSum each run a CREATE PROC batch through
 * DapperHelper. CREATE PROC fails when a procedure of that name already exists, so DropProc has to
 * run before the two create methods. Each create reports its outcome to
 * SharedModify.PostModifyLog, and every failure is also written to the console rather than thrown.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DebitNote
{
    public class AreawiseDebitNotesummaryModify
    {
        /// <summary>
        /// Runs two separate guarded drop batches, each inside its own try, so an error in the
        /// first is only printed and the second drop still runs.
        /// </summary>
        public void DropProc()
        {
            var sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_AreawiseDebitNoteSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_AreawiseDebitNoteSummary   ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
            }

            // Clear empties the shared builder so the second batch doesn't carry the first
            // statement's text.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_AreawiseDebitNoteSum%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_AreawiseDebitNoteSum   ");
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
        /// The procedure returns one row per sector, with the sector's code, its name and the
        /// summed amount of the debit notes linked to it through ac_code.
        /// </summary>
        public void AreawiseDebitNoteSummary()
        {
            var sb = new StringBuilder();
            sb.Append("    ");
            sb.Append("  CREATE proc sp_AreawiseDebitNoteSummary @init datetime, @final datetime, @firm int, @comp_code int, @search varchar(30)   ");
            sb.Append("  as   ");
            sb.Append("  begin   ");
            sb.Append("  select    ");
            // isnull turns a null sum into 0, and the cast rounds the amount to two decimals, so
            // 12.345 comes back as 12.35.
            sb.Append("  a.sect_code, a.sector, cast(isnull( sum(c.amount),0) as numeric(16, 2)) as amount,    ");
            // The discount and Net columns are fixed at 0.00 in every row, so callers get the same
            // column set without any calculation.
            sb.Append("  0.00 as discount,    ");
            sb.Append("  0.00 as Net    ");
            sb.Append("  from sector a    ");
            sb.Append("  left join ac_code b on a.sect_code=b.sect_code    ");
            sb.Append("  left join drnote c on b.ac_code=c.pt_code    ");
            // The date range is inclusive at both ends.
            sb.Append("  where c.ddate between @init and @final   ");
            // A @firm of 0 compares c.firm with itself, which switches the firm filter off; any
            // other value keeps only that firm. The same pattern applies to @comp_code.
            sb.Append("  and c.firm=case when @firm = 0 then c.firm else @firm end   ");
            // The search text is wrapped in wildcards, so a @search of 'ab' matches sector names
            // such as 'xaby'.
            sb.Append("  and a.sector like '%'+@search+'%'   ");
            sb.Append("  and c.comp_code=case when @comp_code = 0 then c.comp_code else @comp_code end   ");
            sb.Append("  group by a.sect_code, a.sector    ");
            sb.Append("  end ");
            try
            { 
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                // On success the log gets status 1 and "Success"; on failure it gets status 0 and
                // the exception message. Both procedures in this class pass the same route prefix
                // style and the number 916.
                SharedModify.PostModifyLog("sp_AreawiseDebitNoteSummary", 1, "Success", "api/AreawiseDebitNoteSummary", 916);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_AreawiseDebitNoteSummary", 0, e.Message, "api/AreawiseDebitNoteSummary", 916);
            }
        }

        /// <summary>
        /// Uses the same joins and filters as sp_AreawiseDebitNoteSummary but has no GROUP BY, so
        /// it returns a single total row. isnull makes that row show 0.00 when nothing matches.
        /// </summary>
        public void AreawiseDebitNoteSum()
        {
            var sb = new StringBuilder();
            

            sb.Append("  create proc sp_AreawiseDebitNoteSum @init datetime, @final datetime, @firm int, @comp_code int, @search varchar(30)   ");
            sb.Append("  as   ");
            sb.Append("  begin   ");
            sb.Append(" select cast(isnull( sum(c.amount),0) as numeric(16, 2)) as amount,    ");
            sb.Append("  0.00 as discount,    ");
            sb.Append("  0.00 as Net    ");
            sb.Append("  from sector a    ");
            sb.Append("  left join ac_code b on a.sect_code=b.sect_code    ");
            sb.Append("  left join drnote c on b.ac_code=c.pt_code    ");
            sb.Append("  where c.ddate between @init and @final   ");
            sb.Append("  and c.firm=case when @firm = 0 then c.firm else @firm end   ");
            sb.Append("  and a.sector like '%'+@search+'%'   ");
            sb.Append("  and c.comp_code=case when @comp_code = 0 then c.comp_code else @comp_code end   ");
            sb.Append("  end ");




            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_AreawiseDebitNoteSum", 1, "Success", "api/AreawiseDebitNoteSum", 916);

           }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_AreawiseDebitNoteSum", 0, e.Message, "api/AreawiseDebitNoteSum", 916);
            }
        }
    }
}
