using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Organization Statement page (webmenusys form 285,
    /// /Billing/ReportSection/OrganizationMemberSection/OrganizationStatement): choosing the
    /// organisation, its members with credit OPD bills in the range, and the statement of
    /// their credit OPD lines. DropProc must run first, because the texts use a plain CREATE
    /// PROCEDURE.
    /// </summary>
    public class OrganizationStatementModify
    {
        private const int FormId = 285;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_OrganizeSelect", "sp_OrgStmtMemSelect", "sp_OrgStmtSelect", "sp_OrganizSelectByType");
        }

        /// <summary>Every organisation, by name.</summary>
        public void OrganizeSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OrganizeSelect as begin
 select orgid, orgname, org_type from organiz order by orgname end ");
            InstallProcedures.Create("sp_OrganizeSelect", sb, "api/OrganizeSelect", FormId);
        }

        /// <summary>The organisation's members (member = 1) with a credit OPD bill in the range.</summary>
        public void OrgStmtMemSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OrgStmtMemSelect @init datetime, @final datetime, @orgid int as begin
 select m.hospid, m.pname, m.policyid from member m where m.orgid=@orgid and m.member=1
 and m.hospid in (select hospid from opdbill where p_type='Credit' and ddate between @init and @final) order by m.pname end ");
            InstallProcedures.Create("sp_OrgStmtMemSelect", sb, "api/OrgStmtMemSelect", FormId);
        }

        /// <summary>
        /// The credit OPD lines of the organisation's members, or of one member (@hospid 0 means
        /// all), with the bill's claim code.
        /// </summary>
        public void OrgStmtSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OrgStmtSelect @init datetime, @final datetime, @orgid int, @hospid int as begin
 select a.hospid, e.pname, cast(d.claim_code as varchar(30)) as claim_code, a.ddate, b.bs_date, a.inv_no, a.servid, c.servname,
 a.qty*a.rate as amount, a.disc_amt as discount, a.vatamt as tax, a.qty*a.rate-a.disc_amt+a.vatamt as total
 from opdrec a join opdbill d on a.inv_no=d.inv_no join member e on a.hospid=e.hospid
 left join calendar b on a.ddate=b.ad_date left join service c on a.servid=c.servid
 where e.orgid=@orgid and e.member=1 and d.p_type='Credit' and a.ddate between @init and @final
 and a.hospid = case when @hospid=0 then a.hospid else @hospid end order by a.ddate, a.inv_no end ");
            InstallProcedures.Create("sp_OrgStmtSelect", sb, "api/OrgStmtSelect", FormId);
        }

        /// <summary>The organisations of one organisation type (organiz.org_type).</summary>
        public void OrganizSelectByType()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_OrganizSelectByType @org_type varchar(20) as begin
 select orgid, orgname, org_type from organiz where org_type=@org_type order by orgname end ");
            InstallProcedures.Create("sp_OrganizSelectByType", sb, "api/OrganizSelectByType", FormId);
        }
    }
}
