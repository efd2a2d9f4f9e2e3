/*
 * Creates sp_UserwiseDebitNoteSummary, which totals debit-note amounts per entering user for a
 * date range and an optional firm. DropProc must run first, as CREATE PROC fails on an existing
 * name. Errors go to the console, and the create outcome is also posted to the modify log.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DebitNote
{
    public class UserwiseDebitNoteSummaryModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_UserwiseDebitNoteSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_UserwiseDebitNoteSummary   ");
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
        /// <summary>
        /// Rows are grouped by the user id and the name from userlist. A user id with no userlist
        /// entry keeps its own row with a null Username, which sorts first.
        /// </summary>
        public void UserwiseDebitNoteSummary()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create proc sp_UserwiseDebitNoteSummary @init datetime, @final datetime, @firm int   ");
            sb.Append(" as begin   ");
            sb.Append(" select a.[user],b.Username, cast(sum(a.amount) as numeric(16,2)) as amount    ");
            sb.Append("  from drnote a left join userlist b on a.[user]=b.userid    ");
            sb.Append("  where a.ddate between @init and @final   ");
            // With @firm = 0 every firm is included. Each total is cast to numeric(16,2), so
            // amounts 10.005 and 20.004 sum to 30.009 and show as 30.01.
            sb.Append("  and a.firm=case when @firm = 0 then a.firm else @firm end   ");
            sb.Append("  group by a.[user], b.username order by b.username   ");
            sb.Append(" end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString(), null);
                SharedModify.PostModifyLog("sp_UserwiseDebitNoteSummary", 1, "Success", "api/UserwiseDebitNoteSummary", 914);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_UserwiseDebitNoteSummary", 0, ex.Message, "api/UserwiseDebitNoteSummary", 914);
            }
        }
    }
}
