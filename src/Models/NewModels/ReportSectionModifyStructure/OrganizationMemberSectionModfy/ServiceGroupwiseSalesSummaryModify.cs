using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Service Groupwise Sales Summary page (webmenusys form 268,
    /// /Billing/ReportSection/ServiceGroupwiseSalesSummary): bill lines of a date range by
    /// service group, by group and referer, and the insurance (HIB) services. @firm 0 means
    /// every firm. DropProc must run first, because the texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class ServiceGroupwiseSalesSummaryModify
    {
        private const int FormId = 268;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_ServiceGroupWiseSalesByDate", "sp_ServiceGroupWiseSalesSum", "sp_ServiceGroupWiseSalesDue",
                "sp_ServiceGroupwiseSalesSummaryReport", "sp_GroupwiseReferreReport", "sp_MonthlyGroupwiseRefering",
                "sp_GroupwiseSummaryIncomePc", "sp_InsuranceServiceReport");
        }

        /// <summary>One row per service group: quantity, amount, line discount, VAT and net.</summary>
        public void ServiceGroupWiseSalesByDate()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServiceGroupWiseSalesByDate @init datetime, @final datetime, @firm int as begin
 select b.grpid, c.groupname, sum(a.qty) as qty, sum(a.qty*a.rate) as amount, sum(a.disc_amt) as discount, sum(a.vatamt) as vat,
 sum(a.qty*a.rate-a.disc_amt+a.vatamt) as net from opdrec a left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 group by b.grpid, c.groupname order by c.groupname end ");
            InstallProcedures.Create("sp_ServiceGroupWiseSalesByDate", sb, "api/ServiceGroupWiseSalesByDate", FormId);
        }

        /// <summary>The totals of the rows of sp_ServiceGroupWiseSalesByDate.</summary>
        public void ServiceGroupWiseSalesSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServiceGroupWiseSalesSum @init datetime, @final datetime, @firm int as begin
 create table #groupsales (grpid int, groupname varchar(200), qty int, amount float, discount float, vat float, net float)
 insert into #groupsales exec sp_ServiceGroupWiseSalesByDate @init, @final, @firm
 select isnull(sum(qty),0) as qty, sum(amount) as amount, sum(discount) as discount, sum(vat) as vat, sum(net) as net from #groupsales end ");
            InstallProcedures.Create("sp_ServiceGroupWiseSalesSum", sb, "api/ServiceGroupWiseSalesSum", FormId);
        }

        /// <summary>The due amounts paid on the lines of the range (ServiceGroupwiseSalesDue_dt).</summary>
        public void ServiceGroupWiseSalesDue()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServiceGroupWiseSalesDue @init datetime, @final datetime, @firm int as begin
 select isnull(sum(a.duepaid),0) as duepaid from opdrec a
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end end ");
            InstallProcedures.Create("sp_ServiceGroupWiseSalesDue", sb, "api/ServiceGroupWiseSalesDue", FormId);
        }

        /// <summary>The printed summary: one row per group with its patients (nop) and bills (nob).</summary>
        public void ServiceGroupwiseSalesSummaryReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServiceGroupwiseSalesSummaryReport @init datetime, @final datetime, @firm int as begin
 select b.grpid, c.groupname, count(distinct a.hospid) as nop, count(distinct a.inv_no) as nob, sum(a.qty) as qty,
 sum(a.qty*a.rate) as amount, sum(a.disc_amt) as discount, sum(a.vatamt) as vat, sum(a.qty*a.rate-a.disc_amt+a.vatamt) as net
 from opdrec a left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 group by b.grpid, c.groupname order by c.groupname end ");
            InstallProcedures.Create("sp_ServiceGroupwiseSalesSummaryReport", sb, "api/ServiceGroupwiseSalesSummaryReport", FormId);
        }

        /// <summary>One row per group and referer of the bill (GroupwiseReferreReport_dt).</summary>
        public void GroupwiseReferreReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_GroupwiseReferreReport @init datetime, @final datetime, @firm int as begin
 select b.grpid, c.groupname, d.refid, e.referer, count(distinct a.inv_no) as nob, sum(a.qty*a.rate-a.disc_amt+a.vatamt) as namt
 from opdrec a join opdbill d on a.inv_no=d.inv_no left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 left join referer e on d.refid=e.refid
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 group by b.grpid, c.groupname, d.refid, e.referer order by c.groupname, e.referer end ");
            InstallProcedures.Create("sp_GroupwiseReferreReport", sb, "api/GroupwiseReferreReport", FormId);
        }

        /// <summary>
        /// The same by month of the Nepali date, bsdate being the year and month of bs_date
        /// (MonthlyGroupwiseRefering_dt).
        /// </summary>
        public void MonthlyGroupwiseRefering()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_MonthlyGroupwiseRefering @init datetime, @final datetime, @firm int as begin
 select substring(f.bs_date,1,7) as bsdate, b.grpid, c.groupname, d.refid, e.referer, count(distinct a.inv_no) as nob,
 sum(a.qty*a.rate-a.disc_amt+a.vatamt) as namt from opdrec a join opdbill d on a.inv_no=d.inv_no
 left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid left join referer e on d.refid=e.refid
 left join calendar f on a.ddate=f.ad_date
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 group by substring(f.bs_date,1,7), b.grpid, c.groupname, d.refid, e.referer
 order by substring(f.bs_date,1,7), c.groupname, e.referer end ");
            InstallProcedures.Create("sp_MonthlyGroupwiseRefering", sb, "api/MonthlyGroupwiseRefering", FormId);
        }

        /// <summary>
        /// One row per group with its share of the range's net in percent (income_pc), in the
        /// shape of GroupwiseSummaryIncomePc_dt; nicu_amount is not computed, nothing in the
        /// code tells what it holds.
        /// </summary>
        public void GroupwiseSummaryIncomePc()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_GroupwiseSummaryIncomePc @init datetime, @final datetime, @firm int as begin
 declare @total float
 select @total=sum(a.qty*a.rate-a.disc_amt+a.vatamt) from opdrec a
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 select b.grpid, c.groupname, sum(a.qty) as qty, sum(a.qty*a.rate) as amount, sum(a.disc_amt) as disc_amt,
 sum(a.qty*a.rate-a.disc_amt+a.vatamt) as net,
 case when isnull(@total,0)=0 then 0 else sum(a.qty*a.rate-a.disc_amt+a.vatamt)*100/@total end as income_pc
 from opdrec a left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 group by b.grpid, c.groupname order by c.groupname end ");
            InstallProcedures.Create("sp_GroupwiseSummaryIncomePc", sb, "api/GroupwiseSummaryIncomePc", FormId);
        }

        /// <summary>
        /// The services of the insurance bills (opdbill.insurance = 1), named with their
        /// insurance code as on the printed bill, with the patients, quantity, amount and its
        /// 90, 10 and 100 percent parts that the column names of InsuranceServiceReport_dt name.
        /// </summary>
        public void InsuranceServiceReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_InsuranceServiceReport @init datetime, @final datetime, @firm int as begin
 select isnull(b.ref_code,'')+' - '+b.servname as hib_service, b.serial, count(distinct d.hospid) as person, sum(a.qty) as qty,
 sum(a.qty*a.rate) as amount, sum(a.qty*a.rate)*90/100 as amount_90, sum(a.qty*a.rate)*10/100 as amount_10, sum(a.qty*a.rate) as amount_100
 from opdrec a join opdbill d on a.inv_no=d.inv_no left join service b on a.servid=b.servid
 where d.insurance=1 and a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 group by b.ref_code, b.servname, b.serial order by b.serial, b.servname end ");
            InstallProcedures.Create("sp_InsuranceServiceReport", sb, "api/InsuranceServiceReport", FormId);
        }
    }
}
