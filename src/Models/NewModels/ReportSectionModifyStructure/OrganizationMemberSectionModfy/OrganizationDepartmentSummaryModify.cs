using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Organization Department Summary page (webmenusys form
    /// 287, /Billing/ReportSection/OrganizationMemberSection/OrganizationDepartmentSummary):
    /// an organisation's departments (empdept) and the credit OPD lines of the members of one
    /// department (member.dptid) by service group. DropProc must run first, because the texts
    /// use a plain CREATE PROCEDURE.
    /// </summary>
    public class OrganizationDepartmentSummaryModify
    {
        private const int FormId = 287;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_DeptSelect", "sp_OrgDeptSmrySelect", "sp_OrgDeptSmrySumSelect");
        }

        /// <summary>The departments of an organisation.</summary>
        public void DeptSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_DeptSelect @orgid int as begin
 select dptid, department, orgid from empdept where orgid=@orgid order by department end ");
            InstallProcedures.Create("sp_DeptSelect", sb, "api/DeptSelect", FormId);
        }

        /// <summary>One row per service group of the department members' credit lines.</summary>
        public void OrgDeptSmrySelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OrgDeptSmrySelect @init datetime, @final datetime, @orgid int, @dptid int as begin
 select g.grpid, g.groupname, sum(r.qty*r.rate) as amount, sum(r.disc_amt) as discount, sum(r.vatamt) as vat,
 sum(r.qty*r.rate-r.disc_amt+r.vatamt) as net
 from member m join opdrec r on m.hospid=r.hospid join opdbill d on r.inv_no=d.inv_no
 left join service s on r.servid=s.servid left join servgroup g on s.grpid=g.grpid
 where m.orgid=@orgid and m.dptid=@dptid and d.p_type='Credit' and r.ddate between @init and @final
 group by g.grpid, g.groupname order by g.groupname end ");
            InstallProcedures.Create("sp_OrgDeptSmrySelect", sb, "api/OrgDeptSmrySelect", FormId);
        }

        /// <summary>The totals of the rows of sp_OrgDeptSmrySelect.</summary>
        public void OrgDeptSmrySumSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OrgDeptSmrySumSelect @init datetime, @final datetime, @orgid int, @dptid int as begin
 create table #deptgroups (grpid int, groupname varchar(200), amount float, discount float, vat float, net float)
 insert into #deptgroups exec sp_OrgDeptSmrySelect @init, @final, @orgid, @dptid
 select sum(amount) as amount, sum(discount) as discount, sum(vat) as vat, sum(net) as net from #deptgroups end ");
            InstallProcedures.Create("sp_OrgDeptSmrySumSelect", sb, "api/OrgDeptSmrySumSelect", FormId);
        }
    }
}
