/*
 * Installs one stored procedure that totals draft receipts per entering user over a date range and
 * an optional firm. DropProc removes an existing copy first, so that the CREATE PROC in
 * UserwiseDraftReceiptSummary does not fail on a duplicate name. The create outcome goes to
 * SharedModify.PostModifyLog under the number 906.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Linq;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DraftReceipt
{
    public class UserwiseDraftReceiptSummaryModify
    {
        /// <summary>
        /// Drops the single procedure inside a try and prints any error instead of throwing it.
        /// </summary>
        public void DropProc()
        {
            var sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_UserwiseDraftReceiptSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_UserwiseDraftReceiptSummary   ");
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
        public void UserwiseDraftReceiptSummary()
        {
            var sb = new StringBuilder();
            sb.Append("  ");
            sb.Append(" create proc sp_UserwiseDraftReceiptSummary @init datetime, @final datetime, @firm int   ");
            sb.Append(" as begin   ");
            // Returns the user code, the user's name, and the summed amount, commission and Total
            // (amount minus commission), each cast to two decimals.
            sb.Append(" select a.[user],b.Username, cast(sum(a.amount) as numeric(16, 2)) as amount, cast(sum(a.commission) as numeric(16, 2)) commission, cast(sum(a.amount-a.commission) as numeric(16, 2)) Total     ");
            // The left join keeps drafts whose user is not in userlist, so their Username is null.
            sb.Append("  from drafts a left join userlist b on a.[user]=b.userid    ");
            sb.Append("  where a.ddate between @init and @final and a.firm=case when @firm=0 then a.firm else @firm end    ");
            // Grouping on both user and username gives one row per user, and the rows are sorted
            // by username.
            sb.Append(" group by a.[user], b.username order by b.username    ");
            sb.Append("  end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_UserwiseDraftReceiptSummary", 1, "Success", "api/UserwiseDraftReceiptSummary", 906);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_UserwiseDraftReceiptSummary", 0, e.Message, "api/UserwiseDraftReceiptSummary", 906);
            }
        }
    }
}
