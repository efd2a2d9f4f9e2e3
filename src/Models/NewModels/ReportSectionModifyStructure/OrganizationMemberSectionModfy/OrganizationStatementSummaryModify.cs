using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Organization Statement Summary page (webmenusys form 286,
    /// /Billing/ReportSection/OrganizationMemberSection/OrganizationStatementSummary): the
    /// credit OPD lines of an organisation's members by service group (the lines the OPD part
    /// of the pharmacy's sp_OrganizationStatementSummary selects, with the lines' stored
    /// discount and VAT). DropProc must run first, because the texts use a plain CREATE
    /// PROCEDURE.
    /// </summary>
    public class OrganizationStatementSummaryModify
    {
        private const int FormId = 286;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_OrgSmrySelect", "sp_OrgSmrySumSelect");
        }

        /// <summary>One row per service group: amount, discount, VAT and net of the lines.</summary>
        public void OrgSmrySelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OrgSmrySelect @init datetime, @final datetime, @orgid int as begin
 select c.grpid, c.groupname, sum(a.qty*a.rate) as amount, sum(a.disc_amt) as discount, sum(a.vatamt) as vat,
 sum(a.qty*a.rate-a.disc_amt+a.vatamt) as net from opdrec a join opdbill d on a.inv_no=d.inv_no
 left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 where d.p_type='Credit' and a.ddate between @init and @final and a.hospid in (select hospid from member where orgid=@orgid)
 group by c.grpid, c.groupname order by c.groupname end ");
            InstallProcedures.Create("sp_OrgSmrySelect", sb, "api/OrgSmrySelect", FormId);
        }

        /// <summary>The totals of the rows of sp_OrgSmrySelect.</summary>
        public void OrgSmrySumSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OrgSmrySumSelect @init datetime, @final datetime, @orgid int as begin
 create table #orggroups (grpid int, groupname varchar(200), amount float, discount float, vat float, net float)
 insert into #orggroups exec sp_OrgSmrySelect @init, @final, @orgid
 select sum(amount) as amount, sum(discount) as discount, sum(vat) as vat, sum(net) as net from #orggroups end ");
            InstallProcedures.Create("sp_OrgSmrySumSelect", sb, "api/OrgSmrySumSelect", FormId);
        }
    }
}
