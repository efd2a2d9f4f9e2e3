/*
 * Installs one stored procedure that totals draft receipts per party over a date range, with
 * optional firm and company filters. DropProc must run before PartywiseDraftReceiptSummary,
 * because a second CREATE PROC with the same name fails. The outcome is logged through
 * SharedModify.PostModifyLog under the number 907.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DraftReceipt
{
    public class PartywiseDraftReceiptSummaryModify
    {
        /// <summary>
        /// Drops the single procedure if sys.procedures lists it, and only prints any error.
        /// </summary>
        public void DropProc()
        {
            var sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_PartywiseDraftReceiptSummary%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_PartywiseDraftReceiptSummary   ");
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
        /// Returns one row per party, with summed amount, commission and Total, where Total is
        /// amount minus commission.
        /// </summary>
        public void PartywiseDraftReceiptSummary()
        {
            var sb = new StringBuilder();
            sb.Append(" create proc sp_PartywiseDraftReceiptSummary @init datetime, @final datetime, @firm int ,@comp_code int   ");
            sb.Append(" as begin   ");
            // Each sum is cast to two decimals; a party with drafts of 300.00 and 200.00 and
            // commissions of 5.00 and 3.00 shows 500.00, 8.00 and 492.00.
            sb.Append(" select a.pt_code, b.Particular, cast(sum(a.amount) as numeric(16, 2)) as amount, cast(sum(a.commission) as numeric(16, 2)) commission, cast(sum(a.amount-a.commission) as numeric(16, 2)) Total     ");
            sb.Append("  from drafts a left join ac_code b on a.pt_code=b.ac_code    ");
            // Passing 0 as @firm or @comp_code switches that filter off.
            sb.Append("  where ddate between @init and @final and a.firm=case when @firm = 0 then a.firm else @firm end    ");
            sb.Append("  and a.comp_code=case when @comp_code = 0 then a.comp_code else @comp_code end   ");
            // Grouping uses both the code and the name, so a party with no ac_code row still forms
            // its own group under a null name, and the rows are sorted by party name.
            sb.Append("  group by a.pt_code, b.particular order by b.particular    ");
            sb.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_PartywiseDraftReceiptSummary", 1, "Success", "api/PartywiseDraftReceiptSummary", 907);
            }
            catch (Exception e)
            {
                Console.Write("Error info:" + e.Message);
                SharedModify.PostModifyLog("sp_PartywiseDraftReceiptSummary", 0, e.Message, "api/PartywiseDraftReceiptSummary", 907);
            }
        }
    }
}
