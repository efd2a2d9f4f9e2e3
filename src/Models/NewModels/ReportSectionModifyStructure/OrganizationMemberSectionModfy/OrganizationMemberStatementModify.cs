using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Organization Member Statement page (webmenusys form 288,
    /// /Billing/ReportSection/OrganizationMemberSection/OrganizationMemberStatement): the
    /// credit OPD bills of an organisation's members summed per member, as the OPD part of the
    /// pharmacy's sp_OrganizationMemberStatementSummary sums them. DropProc must run first,
    /// because the texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class OrganizationMemberStatementModify
    {
        private const int FormId = 288;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_OrgMemStmtGet", "sp_OrgMemStmtSumGet");
        }

        /// <summary>One row per member: amount, discount, VAT and net of the credit bills.</summary>
        public void OrgMemStmtGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OrgMemStmtGet @init datetime, @final datetime, @orgid int as begin
 select z.hospid, z.pname, z.policyid, sum(a.amount) as amount, sum(a.discount) as discount, sum(a.vat) as vat,
 sum(a.amount-a.discount+a.vat) as net from member z join opdbill a on z.hospid=a.hospid
 where z.member=1 and z.orgid=@orgid and a.p_type='Credit' and a.ddate between @init and @final
 group by z.hospid, z.pname, z.policyid order by z.pname end ");
            InstallProcedures.Create("sp_OrgMemStmtGet", sb, "api/OrgMemStmtGet", FormId);
        }

        /// <summary>The totals of the rows of sp_OrgMemStmtGet.</summary>
        public void OrgMemStmtSumGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OrgMemStmtSumGet @init datetime, @final datetime, @orgid int as begin
 create table #members (hospid int, pname varchar(50), policyid varchar(200), amount float, discount float, vat float, net float)
 insert into #members exec sp_OrgMemStmtGet @init, @final, @orgid
 select sum(amount) as amount, sum(discount) as discount, sum(vat) as vat, sum(net) as net from #members end ");
            InstallProcedures.Create("sp_OrgMemStmtSumGet", sb, "api/OrgMemStmtSumGet", FormId);
        }
    }
}
