using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Service Divisionwise Sales Summary page (webmenusys form
    /// 269, /Billing/ReportSection/ServiceDivisionwiseSalesSummary): bill lines of a date range
    /// by division (division.dp_id through servgroup.dp_id). @firm 0 means every firm. DropProc
    /// must run first, because the texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class ServiceDivisionwiseSalesSummaryModify
    {
        private const int FormId = 269;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_ServDivSalesGet", "sp_ServDivSalesGetSum", "sp_ServiceDivisionWiseDbClick",
                "sp_ServiceDivisionWiseExportReport", "sp_ServmangeOpdrecCheck");
        }

        /// <summary>
        /// One row per division, numbered by sn: bills, amount, line discount, taxable and non-taxable value (a
        /// line is taxable when it carries VAT, as in the sales register), VAT and total.
        /// </summary>
        public void ServDivSalesGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServDivSalesGet @init datetime, @final datetime, @firm int as begin
 select row_number() over (order by c.dp_id) as sn, c.dp_id, e.groupname, count(distinct a.inv_no) as nob, sum(a.qty*a.rate) as amount, sum(a.disc_amt) as discount,
 sum(case when a.vatamt<>0 then a.qty*a.rate-a.disc_amt else 0 end) as taxable,
 sum(case when a.vatamt<>0 then 0 else a.qty*a.rate-a.disc_amt end) as nontaxable,
 sum(a.vatamt) as vatamt, sum(a.qty*a.rate-a.disc_amt+a.vatamt) as total
 from opdrec a left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid left join division e on c.dp_id=e.dp_id
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 group by c.dp_id, e.groupname order by c.dp_id end ");
            InstallProcedures.Create("sp_ServDivSalesGet", sb, "api/ServDivSalesGet", FormId);
        }

        /// <summary>The totals of the rows of sp_ServDivSalesGet.</summary>
        public void ServDivSalesGetSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServDivSalesGetSum @init datetime, @final datetime, @firm int as begin
 create table #divisions (sn int, dp_id int, groupname varchar(200), nob int, amount float, discount float, taxable float, nontaxable float, vatamt float, total float)
 insert into #divisions exec sp_ServDivSalesGet @init, @final, @firm
 select isnull(sum(nob),0) as nob, sum(amount) as amount, sum(discount) as discount, sum(taxable) as taxable,
 sum(nontaxable) as nontaxable, sum(vatamt) as vatamt, sum(total) as total from #divisions end ");
            InstallProcedures.Create("sp_ServDivSalesGetSum", sb, "api/ServDivSalesGetSum", FormId);
        }

        /// <summary>The service groups of one division (a double click on its row).</summary>
        public void ServiceDivisionWiseDbClick()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServiceDivisionWiseDbClick @init datetime, @final datetime, @firm int, @dp_id int as begin
 select c.grpid, c.groupname, count(distinct a.inv_no) as nob, sum(a.qty) as qty, sum(a.qty*a.rate) as amount,
 sum(a.disc_amt) as discount, sum(a.vatamt) as vatamt, sum(a.qty*a.rate-a.disc_amt+a.vatamt) as total
 from opdrec a left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 where c.dp_id=@dp_id and a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 group by c.grpid, c.groupname order by c.groupname end ");
            InstallProcedures.Create("sp_ServiceDivisionWiseDbClick", sb, "api/ServiceDivisionWiseDbClick", FormId);
        }

        /// <summary>
        /// The rows of sp_ServDivSalesGet, which are numbered by sn and have the shape of
        /// ServiceDivisionWiseExportReport_dt.
        /// </summary>
        public void ServiceDivisionWiseExportReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServiceDivisionWiseExportReport @init datetime, @final datetime, @firm int as begin
 exec sp_ServDivSalesGet @init, @final, @firm end ");
            InstallProcedures.Create("sp_ServiceDivisionWiseExportReport", sb, "api/ServiceDivisionWiseExportReport", FormId);
        }

        /// <summary>
        /// The bill lines of the range that fall in no division (their service group has no
        /// dp_id), which the division rows leave out of their totals.
        /// </summary>
        public void ServmangeOpdrecCheck()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServmangeOpdrecCheck @init datetime, @final datetime, @firm int as begin
 select a.ddate, a.inv_no, a.servid, b.servname, b.grpid, c.groupname, a.qty*a.rate-a.disc_amt+a.vatamt as net
 from opdrec a left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 where isnull(c.dp_id,0)=0 and a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 order by a.ddate, a.inv_no end ");
            InstallProcedures.Create("sp_ServmangeOpdrecCheck", sb, "api/ServmangeOpdrecCheck", FormId);
        }
    }
}
