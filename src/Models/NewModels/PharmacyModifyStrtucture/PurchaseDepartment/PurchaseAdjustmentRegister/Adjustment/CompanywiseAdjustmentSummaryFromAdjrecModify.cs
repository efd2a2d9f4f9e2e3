/*
 * Installs two report procedures that net the value of stock adjustments in adjrec.
 * sp_CompanyAdjustmentSummaryFromAdjrec returns one amount per company, and
 * sp_CompanyAdjustmentSumFromAdjrec returns a single total. DropProc removes both, each in its own
 * try block, so a failed first drop still lets the second run; both create methods must come after
 * it. Each amount is the sum of qty times i_price over 'Xces' rows, minus the same sum over every
 * other type, for one firm and an inclusive date range. Each create logs its own outcome through
 * SharedModify.PostModifyLog.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Adjustment
{
    public class CompanywiseAdjustmentSummaryFromAdjrecModify
    {
        public void DropProc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_CompanyAdjustmentSummaryFromAdjrec%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_CompanyAdjustmentSummaryFromAdjrec   ");
            sb.Append(" end ");

            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }

            // Clearing lets the builder be reused; without it the second batch would repeat the
            // first drop ahead of the new one.
            sb.Clear();
            sb.Append(" if exists (select name from sys.procedures ");
            sb.Append(" where (name like '%sp_CompanyAdjustmentSumFromAdjrec%' ) ");
            sb.Append(" ) ");
            sb.Append(" begin ");
            sb.Append(" drop proc sp_CompanyAdjustmentSumFromAdjrec   ");
            sb.Append(" end ");


            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void CompanyAdjustmentSummaryFromAdjrec()
        {
            StringBuilder sb = new StringBuilder();
            // @firm is matched exactly here, so 0 selects only rows stored with firm 0, not all
            // firms.
            sb.Append("  create proc sp_CompanyAdjustmentSummaryFromAdjrec @init datetime, @final datetime, @firm int   ");
            sb.Append("  as   ");
            sb.Append("  begin   ");
            sb.Append("  select a.compcode, a.compname,    ");
            // ISNULL turns a missing sum into 0, so a company with only one kind of adjustment
            // still gets a number. Example: 'Xces' rows worth 500 and other rows worth 120 give
            // 380, and only other rows worth 120 give -120.
            sb.Append("  cast(isnull( (select sum(adjrec.qty*adjrec.i_price)    ");
            sb.Append("  from adjrec left join drug_view on adjrec.md_code=drug_view.md_code    ");
            sb.Append("  where a.compcode=drug_view.compcode and adjrec.type='Xces' and adjrec.ddate between @init and @final and adjrec.firm=@firm ),0)    ");
            sb.Append("  -isnull( (select sum(adjrec.qty*adjrec.i_price)    ");
            sb.Append("  from adjrec left join drug_view on adjrec.md_code=drug_view.md_code    ");
            sb.Append("  where a.compcode=drug_view.compcode and adjrec.type<>'Xces' and adjrec.ddate between @init and @final and adjrec.firm=@firm),0) as numeric(16,2)) as amount    ");
            // Each cmplist company appears once, and only when adjrec has a row for one of its
            // drugs in the firm and date range.
            sb.Append("  from cmplist a where a.compcode in (select drug_view.compcode from adjrec left join drug_view on adjrec.md_code=drug_view.md_code where adjrec.ddate between @init and @final and adjrec.firm=@firm )    ");
            sb.Append("  end   ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());
                SharedModify.PostModifyLog("sp_CompanyAdjustmentSummaryFromAdjrec", 1, "Success","api/CompanyAdjustmentSummaryFromAdjrec", 824);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);

                SharedModify.PostModifyLog("sp_CompanyAdjustmentSummaryFromAdjrec", 0, ex.Message, "api/CompanyAdjustmentSummaryFromAdjrec", 824);
            }
        }

        public void CompanyAdjustmentSumFromAdjrec()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("  create proc sp_CompanyAdjustmentSumFromAdjrec @init datetime, @final datetime, @firm int   ");
            sb.Append("  as   ");
            sb.Append("  begin   ");
            sb.Append("  select      ");
            // Uses the same net formula as the per-company version but without the company match.
            // It therefore equals the total of that report's rows only while every adjusted drug
            // has a company listed in cmplist.
            sb.Append("  cast(isnull( (select sum(adjrec.qty*adjrec.i_price)    ");
            sb.Append("  from adjrec left join drug_view on adjrec.md_code=drug_view.md_code    ");
            sb.Append("  where adjrec.type='Xces' and adjrec.ddate between @init and @final and adjrec.firm=@firm ),0)    ");
            sb.Append("  -isnull( (select sum(adjrec.qty*adjrec.i_price)    ");
            sb.Append("  from adjrec left join drug_view on adjrec.md_code=drug_view.md_code    ");
            sb.Append("  where adjrec.type<>'Xces' and adjrec.ddate between @init and @final and adjrec.firm=@firm),0) as numeric(16, 2)) as amount    ");
            sb.Append("  end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(sb.ToString());

                SharedModify.PostModifyLog("sp_CompanyAdjustmentSumFromAdjrec", 1, "Success", "api/CompanyAdjustmentSumFromAdjrec", 824);

            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                // Both log calls share the name, route and code and differ only in status and
                // message.
                SharedModify.PostModifyLog("sp_CompanyAdjustmentSumFromAdjrec", 0, ex.Message, "api/CompanyAdjustmentSumFromAdjrec", 824);
            }
        }
    }
}
