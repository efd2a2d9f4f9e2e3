/*
 * Creates sp_PartywiseDebitNoteSummary, which totals debit-note amounts per party for a date range
 * and an optional firm. DropProc removes any existing copy and must run first, because CREATE PROC
 * fails on an existing name. Errors go to the console, and the create outcome is also posted to
 * the modify log.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DebitNote
{
    public class PartywiseDebitNoteSummaryModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PartywiseDebitNoteSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PartywiseDebitNoteSummary   ");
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
        public void PartywiseDebitNoteSummary()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create proc sp_PartywiseDebitNoteSummary @init datetime, @final datetime, @firm int   ");
            sb.Append(" as   ");
            sb.Append(" begin   ");
            // Grouping by pt_code and the joined name gives one row per party. A party with no
            // ac_code row still gets its own row with a null name, and SQL Server sorts that null
            // first.
            sb.Append(" select a.pt_code, b.Particular, cast(sum(a.amount) as numeric(16,2)) as amount    ");
            sb.Append("  from drnote a left join ac_code b on a.pt_code=b.ac_code    ");
            sb.Append("  where a.ddate between @init and @final   ");
            // @firm = 0 includes every firm whose value is not null; any other value keeps only
            // that firm.
            sb.Append("  and a.firm=case when @firm = 0 then a.firm else @firm end   ");
            sb.Append("  group by a.pt_code, b.particular order by b.particular    ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_PartywiseDebitNoteSummary", 1, "Success", "api/PartywiseDebitNoteSummary", 915);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_PartywiseDebitNoteSummary", 0, ex.Message, "api/PartywiseDebitNoteSummary", 915);
            }
        }
    }
}
