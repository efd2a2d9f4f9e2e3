using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Servicewise Sales Summary page (webmenusys form 267,
    /// /Billing/ReportSection/ServicewiseSalesSummary): bill lines of a date range by service.
    /// @firm 0 means every firm, @grpid 0 every service group. DropProc must run first, because
    /// the texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class ServicewiseSalesSummaryModify
    {
        private const int FormId = 267;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_ServwiseSalesGet", "sp_ServwiseSalesGetSum", "sp_ServwiseSalesGetDue",
                "sp_ServicewiseSalesSummaryReport", "sp_ServicewiseDetailReport", "sp_ExportDetailsReport");
        }

        /// <summary>One row per service: quantity, amount, line discount, VAT and net.</summary>
        public void ServwiseSalesGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServwiseSalesGet @init datetime, @final datetime, @firm int, @grpid int as begin
 select a.servid, b.servname, c.groupname, sum(a.qty) as qty, sum(a.qty*a.rate) as amount, sum(a.disc_amt) as discount,
 sum(a.vatamt) as vat, sum(a.qty*a.rate-a.disc_amt+a.vatamt) as net
 from opdrec a left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 and isnull(b.grpid,0) = case when @grpid=0 then isnull(b.grpid,0) else @grpid end
 group by a.servid, b.servname, c.groupname order by c.groupname, b.servname end ");
            InstallProcedures.Create("sp_ServwiseSalesGet", sb, "api/ServwiseSalesGet", FormId);
        }

        /// <summary>The totals of the rows of sp_ServwiseSalesGet.</summary>
        public void ServwiseSalesGetSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServwiseSalesGetSum @init datetime, @final datetime, @firm int, @grpid int as begin
 create table #services (servid int, servname varchar(200), groupname varchar(200), qty int, amount float, discount float, vat float, net float)
 insert into #services exec sp_ServwiseSalesGet @init, @final, @firm, @grpid
 select isnull(sum(qty),0) as qty, sum(amount) as amount, sum(discount) as discount, sum(vat) as vat, sum(net) as net from #services end ");
            InstallProcedures.Create("sp_ServwiseSalesGetSum", sb, "api/ServwiseSalesGetSum", FormId);
        }

        /// <summary>
        /// The due amounts paid on the same lines (opdrec.duepaid), in the shape of
        /// ServiceSalesDuePaid_dt.
        /// </summary>
        public void ServwiseSalesGetDue()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServwiseSalesGetDue @init datetime, @final datetime, @firm int, @grpid int as begin
 select isnull(sum(a.duepaid),0) as duepaid from opdrec a left join service b on a.servid=b.servid
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 and isnull(b.grpid,0) = case when @grpid=0 then isnull(b.grpid,0) else @grpid end end ");
            InstallProcedures.Create("sp_ServwiseSalesGetDue", sb, "api/ServwiseSalesGetDue", FormId);
        }

        /// <summary>
        /// The printed summary: one row per service group and service, with the number of bills.
        /// </summary>
        public void ServicewiseSalesSummaryReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServicewiseSalesSummaryReport @init datetime, @final datetime, @firm int as begin
 select b.grpid, c.groupname, a.servid, b.servname, count(distinct a.inv_no) as nob, sum(a.qty) as qty,
 sum(a.qty*a.rate) as amount, sum(a.disc_amt) as discount, sum(a.vatamt) as vat, sum(a.qty*a.rate-a.disc_amt+a.vatamt) as net
 from opdrec a left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 group by b.grpid, c.groupname, a.servid, b.servname order by c.groupname, b.servname end ");
            InstallProcedures.Create("sp_ServicewiseSalesSummaryReport", sb, "api/ServicewiseSalesSummaryReport", FormId);
        }

        /// <summary>The bill lines of one service, with the patient of each bill.</summary>
        public void ServicewiseDetailReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServicewiseDetailReport @init datetime, @final datetime, @firm int, @servid int as begin
 select a.ddate, c.bs_date, a.inv_no, d.hospid, m.pname, a.qty, a.rate, a.qty*a.rate as amount, a.disc_amt as discount,
 a.vatamt as vat, a.qty*a.rate-a.disc_amt+a.vatamt as net
 from opdrec a join opdbill d on a.inv_no=d.inv_no left join member m on d.hospid=m.hospid left join calendar c on a.ddate=c.ad_date
 where a.servid=@servid and a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 order by a.ddate, a.inv_no end ");
            InstallProcedures.Create("sp_ServicewiseDetailReport", sb, "api/ServicewiseDetailReport", FormId);
        }

        /// <summary>Every bill line of the range with its group and service, for export.</summary>
        public void ExportDetailsReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ExportDetailsReport @init datetime, @final datetime, @firm int as begin
 select a.ddate, e.bs_date, a.inv_no, d.hospid, m.pname, c.groupname, b.servname, a.qty, a.rate, a.qty*a.rate as amount,
 a.disc_amt as discount, a.vatamt as vat, a.qty*a.rate-a.disc_amt+a.vatamt as net
 from opdrec a join opdbill d on a.inv_no=d.inv_no left join member m on d.hospid=m.hospid
 left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid left join calendar e on a.ddate=e.ad_date
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 order by a.ddate, a.inv_no end ");
            InstallProcedures.Create("sp_ExportDetailsReport", sb, "api/ExportDetailsReport", FormId);
        }
    }
}
