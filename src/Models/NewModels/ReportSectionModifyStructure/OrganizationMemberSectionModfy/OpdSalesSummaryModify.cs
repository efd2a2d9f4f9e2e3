using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the OPD/IPD Sales Summary page (webmenusys form 265,
    /// /Billing/ReportSection/OpdIpdSalesSummary): bill lines of a date range by service group.
    /// @firm 0 means every firm; @ipd 0 OPD bills, 1 IPD bills, 2 both (as in the sales
    /// register). DropProc must run first, because the texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class OpdSalesSummaryModify
    {
        private const int FormId = 265;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_OpdSalesGet", "sp_OpdSalesGetTotal");
        }

        /// <summary>One row per service group: quantity, amount, line discount, VAT and net.</summary>
        public void OpdSalesGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OpdSalesGet @init datetime, @final datetime, @firm int, @ipd int as begin
 select c.grpid, c.groupname, sum(a.qty) as qty, sum(a.qty*a.rate) as amount, sum(a.disc_amt) as discount,
 sum(a.vatamt) as vat, sum(a.qty*a.rate-a.disc_amt+a.vatamt) as net
 from opdrec a join opdbill d on a.inv_no=d.inv_no left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 where a.ddate between @init and @final and d.firm = case when @firm=0 then d.firm else @firm end
 and d.ipd = case when @ipd=2 then d.ipd else @ipd end
 group by c.grpid, c.groupname order by c.groupname end ");
            InstallProcedures.Create("sp_OpdSalesGet", sb, "api/OpdSalesGet", FormId);
        }

        /// <summary>The totals of the rows of sp_OpdSalesGet.</summary>
        public void OpdSalesGetTotal()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OpdSalesGetTotal @init datetime, @final datetime, @firm int, @ipd int as begin
 create table #groups (grpid int, groupname varchar(200), qty int, amount float, discount float, vat float, net float)
 insert into #groups exec sp_OpdSalesGet @init, @final, @firm, @ipd
 select isnull(sum(qty),0) as qty, sum(amount) as amount, sum(discount) as discount, sum(vat) as vat, sum(net) as net from #groups end ");
            InstallProcedures.Create("sp_OpdSalesGetTotal", sb, "api/OpdSalesGetTotal", FormId);
        }
    }
}
