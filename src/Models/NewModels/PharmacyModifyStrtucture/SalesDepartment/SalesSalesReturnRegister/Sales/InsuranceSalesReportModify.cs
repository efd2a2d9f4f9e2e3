/*
 * Replaces the stored procedure sp_InsuraceSalesReport, which lists the line items of insurance
 * invoices and their returns for a date range. DropProc must run first because the create step
 * issues a plain CREATE PROCEDURE. The procedure combines salrec and salretu lines with UNION ALL.
 * Each line is joined to its invoice in sales, its product in drug, the member in MEMBER and the
 * calendar row for the line's date. The create outcome is logged through
 * SharedModify.PostModifyLog, while drop errors only reach the console.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using System;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.Sales
{
    public class InsuranceSalesReportModify
    {
        public void DropProc()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(" if exists (select name from sys.procedures ");
            builder.Append(" where (name like '%sp_InsuraceSalesReport%' ) ");
            builder.Append(" ) ");
            builder.Append(" begin ");
            builder.Append(" drop proc sp_InsuraceSalesReport   ");
            builder.Append(" end ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
            }
        }

        public void InsuraceSalesReport()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("  create procedure sp_InsuraceSalesReport @init datetime, @final datetime, @hospid int     ");
            builder.Append("  as    ");
            // qty includes free units, but amount is qty*rate only, so free units add no value;
            // for example qty 3, free 1 and rate 10 give qty 4 and amount 30.
            builder.Append("  select d.policyid, b.claim_code, b.ddate, e.bs_date, b.inv_no, b.hospid ,d.pname, c.prodname, a.qty+a.free as qty, a.rate, a.qty*a.rate as amount    ");
            builder.Append("  from salrec a    ");
            builder.Append("  left join sales b on a.inv_no=b.inv_no    ");
            builder.Append("  left join drug c on a.md_code=c.md_code    ");
            builder.Append("  left join MEMBER d on b.hospid=d.hospid    ");
            builder.Append("  left join calendar e on a.ddate=e.ad_date    ");
            // With @hospid=0 the CASE reduces to b.hospid=b.hospid, which passes every invoice
            // except those with a NULL hospid. Because the invoice columns are tested in WHERE, a
            // line with no matching sales row is excluded even though it is LEFT JOINed.
            builder.Append("  where  b.hospid=case when @hospid=0 then b.hospid else @hospid end and b.insurance=1 and ( b.ddate between @init and @final )    ");
            builder.Append("  union all    ");
            // Returns are marked with a minus sign on both qty (free units included) and amount.
            // Example: qty 3 with free 1 gives -4.
            builder.Append("  select d.policyid, b.claim_code, b.ddate, e.bs_date, b.inv_no, b.hospid ,d.pname, c.prodname,  -(a.qty+a.free) as qty, a.rate, -(a.qty*a.rate) as amount    ");
            builder.Append("  from salretu a    ");
            builder.Append("  left join sales b on a.inv_no=b.inv_no    ");
            builder.Append("  left join drug c on a.md_code=c.md_code    ");
            builder.Append("  left join MEMBER d on b.hospid=d.hospid    ");
            builder.Append("  left join calendar e on a.ddate=e.ad_date    ");
            builder.Append("  where  b.hospid=case when @hospid=0 then b.hospid else @hospid end and b.insurance=1 and ( b.ddate between @init and @final )    ");
            // The ORDER BY sorts the combined UNION ALL result, so sales and return lines appear
            // together by invoice date and then by invoice number.
            builder.Append("  order by b.ddate, b.inv_no    ");
            try
            {
                DapperHelper.ExecuteSqlStatement(builder.ToString());
                SharedModify.PostModifyLog("sp_InsuraceSalesReport", 1, "Success", "api/InsuraceSalesReport", 712);
            }
            catch (Exception ex)
            {
                Console.Write("Error info:" + ex.Message);
                SharedModify.PostModifyLog("sp_InsuraceSalesReport", 0, ex.Message, "api/InsuraceSalesReport", 712);

            }
        }
    }
}
