using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Sales Summary page (webmenusys form 264,
    /// /Billing/ReportSection/SalesSummary): OPD bill figures of a date range by day, by hour of
    /// the bill time and in total, and the invoice discounts given on them. @firm 0 means every
    /// firm. DropProc must run first, because the texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class SalesSummayModify
    {
        private const int FormId = 264;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_SalesSummOpdBillGet", "sp_SalesDiscSumGet", "sp_SalesSummAmtGet",
                "sp_SalesSummaryTimeWiseReport");
        }

        /// <summary>One row per bill date: count, amount, discount, VAT and net of the bills.</summary>
        public void SalesSummOpdBillGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_SalesSummOpdBillGet @init datetime, @final datetime, @firm int as begin
 select a.ddate, b.bs_date, count(a.inv_no) as cnt, sum(a.amount) as totalamount, sum(a.discount) as totaldiscount,
 sum(a.vat) as totalvat, sum(a.amount-a.discount+a.vat-isnull(a.roundoff,0)) as net
 from opdbill a left join calendar b on a.ddate=b.ad_date
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 group by a.ddate, b.bs_date order by a.ddate end ");
            InstallProcedures.Create("sp_SalesSummOpdBillGet", sb, "api/SalesSummOpdBillGet", FormId);
        }

        /// <summary>
        /// The invoice discounts (invoicediscount) given on the bills of the range, which the
        /// bill's own discount column does not hold (SalesSummaryDiscountSum_dt).
        /// </summary>
        public void SalesDiscSumGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_SalesDiscSumGet @init datetime, @final datetime, @firm int as begin
 select isnull(sum(b.discount),0) as discount from opdbill a join invoicediscount b on a.inv_no=b.inv_no
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end end ");
            InstallProcedures.Create("sp_SalesDiscSumGet", sb, "api/SalesDiscSumGet", FormId);
        }

        /// <summary>The totals of the rows of sp_SalesSummOpdBillGet.</summary>
        public void SalesSummAmtGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_SalesSummAmtGet @init datetime, @final datetime, @firm int as begin
 create table #days (ddate datetime, bs_date varchar(10), cnt int, totalamount float, totaldiscount float, totalvat float, net float)
 insert into #days exec sp_SalesSummOpdBillGet @init, @final, @firm
 select isnull(sum(cnt),0) as cnt, sum(totalamount) as totalamount, sum(totaldiscount) as totaldiscount,
 sum(totalvat) as totalvat, sum(net) as net from #days end ");
            InstallProcedures.Create("sp_SalesSummAmtGet", sb, "api/SalesSummAmtGet", FormId);
        }

        /// <summary>
        /// One row per hour of the bill time (its first two characters), in the shape of
        /// SalesSummaryTimeWiseReport_dt.
        /// </summary>
        public void SalesSummaryTimeWiseReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_SalesSummaryTimeWiseReport @init datetime, @final datetime, @firm int as begin
 select left(a.billtime,2) as billtime, count(a.inv_no) as cnt, sum(a.amount) as totalamount,
 sum(a.discount) as totaldiscount, sum(a.vat) as totalvat, sum(a.amount-a.discount+a.vat-isnull(a.roundoff,0)) as net
 from opdbill a where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 group by left(a.billtime,2) order by left(a.billtime,2) end ");
            InstallProcedures.Create("sp_SalesSummaryTimeWiseReport", sb, "api/SalesSummaryTimeWiseReport", FormId);
        }
    }
}
