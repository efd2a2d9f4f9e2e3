/*
 * Installs two SQL Server stored procedures over the purch header table that summarise purchases
 * (salestype 'PU') for one firm and date range. One gives amount, discount, VAT and net per
 * company; the other gives one grand-total row that also breaks out cc_charge, cc_free and
 * freight. DropProc removes both procedures and has to run before the create methods, since CREATE
 * PROC fails if the name already exists. Each SQL text is sent alone through
 * DapperHelper.ExecuteSqlStatement, and create outcomes are also logged via
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    public class CompanywisePurchaseSummaryModify
    {
        /// <summary>
        /// Two guarded drops, each in its own try so a failure in one still lets the other run.
        /// Errors here only go to the console.
        /// </summary>
        public void DropProc()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();

            ModifiedTableQuery.Append(" if exists (select name from sys.procedures ");
            // The check is a substring LIKE, so it succeeds for any procedure whose name contains
            // this text, while the drop itself names the exact procedure.
            ModifiedTableQuery.Append(" where (name like '%sp_CompanywisePurchaseSummarySelect%' ) ");
            ModifiedTableQuery.Append(" ) ");
            ModifiedTableQuery.Append(" begin ");
            ModifiedTableQuery.Append(" drop proc sp_CompanywisePurchaseSummarySelect   ");
            ModifiedTableQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
            }
            // Clear empties the builder so the second batch holds only the second statement.
            ModifiedTableQuery.Clear();
            ModifiedTableQuery.Append(" if exists (select name from sys.procedures ");
            ModifiedTableQuery.Append(" where (name like '%sp_CompanywisePurchaseSummarySum%' ) ");
            ModifiedTableQuery.Append(" ) ");
            ModifiedTableQuery.Append(" begin ");
            ModifiedTableQuery.Append(" drop proc sp_CompanywisePurchaseSummarySum   ");
            ModifiedTableQuery.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
            }
        }
        /// <summary>
        /// Creates sp_CompanywisePurchaseSummarySelect and logs status 1 or 0 with the route and
        /// numeric code for this report.
        /// </summary>
        public void CompanywisePurchaseSummarySelect()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();
            ModifiedTableQuery.Append("    ");
            ModifiedTableQuery.Append(" CREATE proc sp_CompanywisePurchaseSummarySelect @init datetime,@final datetime,@firm int    ");
            ModifiedTableQuery.Append(" as   ");
            ModifiedTableQuery.Append(" begin   ");
            // Each figure is summed per company, divided by 1 and cast to numeric(16,2), which
            // rounds it to two decimals. TotalAmount adds amount, cc_charge, cc_free and excise; a
            // row where any of these is NULL gives a NULL term, which SUM skips.
            ModifiedTableQuery.Append(" select a.CompCode, b.CompName,cast(sum(a.amount+a.cc_charge+a.cc_free+a.excise)/1 as numeric(16,2)) as TotalAmount,    ");
            ModifiedTableQuery.Append(" cast( sum(a.discount)/1  as numeric(16,2)) as TotalDiscount,    ");
            ModifiedTableQuery.Append(" cast( sum(a.vat)/1  as numeric(16,2)) as TotalVat,    ");
            // Net is TotalAmount less discount plus VAT. For example, amount 1000, cc_charge 20,
            // cc_free 0, excise 30, discount 50 and vat 130 give TotalAmount 1050 and Net 1130.
            ModifiedTableQuery.Append(" cast( sum(a.amount+a.cc_charge+a.cc_free+a.excise-a.DISCOUNT+a.VAT)/1  as numeric(16,2)) as Net    ");
            // The left join keeps purchases whose compcode has no cmplist entry; those rows get a
            // NULL CompName.
            ModifiedTableQuery.Append("  from (purch a  left join cmplist b on a.compcode=b.compcode )    ");
            ModifiedTableQuery.Append("  where a.salestype='PU' and a.firm=@firm and a.ddate between @init and @final   ");
            ModifiedTableQuery.Append("  group by a.compcode, b.compname order by b.compname    ");
            ModifiedTableQuery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseSummarySelect", 1, "Success", "api/CompanywisePurchaseSummarySelect", 792);

            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseSummarySelect", 0, exception.Message, "api/CompanywisePurchaseSummarySelect", 792);

            }
        }
        /// <summary>
        /// Creates sp_CompanywisePurchaseSummarySum, a single-row total over the same purchases
        /// with no company grouping.
        /// </summary>
        public void CompanywisePurchaseSummarySum()
        {
            StringBuilder ModifiedTableQuery = new StringBuilder();
            ModifiedTableQuery.Append("    ");
            ModifiedTableQuery.Append(" CREATE proc sp_CompanywisePurchaseSummarySum @init datetime,@final datetime,@firm int    ");
            ModifiedTableQuery.Append(" as   ");
            ModifiedTableQuery.Append(" begin   ");
            // Unlike the per-company procedure, this gross amount adds freight rather than excise.
            // For example, amount 1000, cc_charge 20, cc_free 0 and freight 15 give 1035.
            ModifiedTableQuery.Append("  select cast(sum(amount+cc_charge+cc_free+freight)/1 as numeric(16,2)) as amount, cast(sum(discount)/1 as numeric(16,2)) as discount, cast(sum(vat)/1 as numeric(16,2)) as vat,    ");
            ModifiedTableQuery.Append("  cast(sum(cc_charge)/1  as numeric(16,2)) as cc_charge, cast(sum(cc_free)/1  as numeric(16,2)) as cc_free, cast(sum(freight)/1 as numeric(16,2)) as freight,    ");
            // Net is amount less discount plus vat, cc_charge, cc_free and freight. With discount
            // 50 and vat 130, the figures above give 1115.
            ModifiedTableQuery.Append("  cast(sum(amount-discount+vat+cc_charge+cc_Free+freight)/1 as numeric(16,2)) as Net    ");
            ModifiedTableQuery.Append("  from purch where    ");
            ModifiedTableQuery.Append("  salestype='PU'     ");
            ModifiedTableQuery.Append("  and ddate between @init and @final and firm=@firm   ");
            ModifiedTableQuery.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(ModifiedTableQuery.ToString(), null, null);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseSummarySum", 1, "Success", "api/CompanywisePurchaseSummarySum", 792);

            }
            catch (Exception exception)
            {
                Console.Write("Error info:" + exception.Message);
                SharedModify.PostModifyLog("sp_CompanywisePurchaseSummarySum", 0, exception.Message, "api/CompanywisePurchaseSummarySum", 792);

            }
        }
    }
}
