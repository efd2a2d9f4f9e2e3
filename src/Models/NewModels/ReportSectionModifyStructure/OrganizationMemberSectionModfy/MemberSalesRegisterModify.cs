using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Member Sales Register page (webmenusys form 272,
    /// /Billing/ReportSection/MemberSalesRegister): the member bills (opdbill.member = 1) of a
    /// date range. @firm 0 means every firm, @orgid 0 every organisation. DropProc must run
    /// first, because the texts use a plain CREATE PROCEDURE.
    /// </summary>
    public class MemberSalesRegisterModify
    {
        private const int FormId = 272;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_MemSalesRegSelect", "sp_MemSalesRegSum");
        }

        /// <summary>One row per member bill with the patient's organisation and the pay type.</summary>
        public void MemSalesRegSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_MemSalesRegSelect @init datetime, @final datetime, @firm int, @orgid int as begin
 select a.ddate, c.bs_date, a.inv_no, a.hospid, b.pname, e.orgname, a.p_type, a.amount, a.discount, a.vat,
 a.amount-a.discount+a.vat-isnull(a.roundoff,0) as net
 from opdbill a left join member b on a.hospid=b.hospid left join calendar c on a.ddate=c.ad_date left join organiz e on b.orgid=e.orgid
 where a.member=1 and a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 and isnull(b.orgid,0) = case when @orgid=0 then isnull(b.orgid,0) else @orgid end
 order by a.ddate, a.inv_no end ");
            InstallProcedures.Create("sp_MemSalesRegSelect", sb, "api/MemSalesRegSelect", FormId);
        }

        /// <summary>The totals of the rows of sp_MemSalesRegSelect.</summary>
        public void MemSalesRegSum()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_MemSalesRegSum @init datetime, @final datetime, @firm int, @orgid int as begin
 create table #memberbills (ddate datetime, bs_date varchar(10), inv_no varchar(11), hospid int, pname varchar(50), orgname varchar(50),
 p_type varchar(10), amount float, discount float, vat float, net float)
 insert into #memberbills exec sp_MemSalesRegSelect @init, @final, @firm, @orgid
 select count(inv_no) as nob, sum(amount) as amount, sum(discount) as discount, sum(vat) as vat, sum(net) as net from #memberbills end ");
            InstallProcedures.Create("sp_MemSalesRegSum", sb, "api/MemSalesRegSum", FormId);
        }
    }
}
