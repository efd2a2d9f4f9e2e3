using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Referrer Summary page (webmenusys form 280,
    /// /Billing/ReportSection/ReferrerSummary): bills of a date range by referer, a referer's
    /// bills by service group, and the referers of a speciality. @firm 0 means every firm,
    /// @sp_id 0 every speciality. DropProc must run first, because the texts use a plain
    /// CREATE PROCEDURE.
    /// </summary>
    public class RefererSummaryModify
    {
        private const int FormId = 280;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_RefererSmryDetail", "sp_GrpwiseSelect", "sp_RefererSelectBySpid");
        }

        /// <summary>One row per referer of the speciality: bills, amount, discount, VAT and net.</summary>
        public void RefererSmryDetail()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RefererSmryDetail @init datetime, @final datetime, @firm int, @sp_id int as begin
 select a.refid, e.referer, count(a.inv_no) as nob, sum(a.amount) as amount, sum(a.discount) as discount, sum(a.vat) as vat,
 sum(a.amount-a.discount+a.vat-isnull(a.roundoff,0)) as net from opdbill a left join referer e on a.refid=e.refid
 where a.ddate between @init and @final and a.firm = case when @firm=0 then a.firm else @firm end
 and isnull(e.sp_id,0) = case when @sp_id=0 then isnull(e.sp_id,0) else @sp_id end
 group by a.refid, e.referer order by e.referer end ");
            InstallProcedures.Create("sp_RefererSmryDetail", sb, "api/RefererSmryDetail", FormId);
        }

        /// <summary>The lines of one referer's bills by service group.</summary>
        public void GrpwiseSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_GrpwiseSelect @init datetime, @final datetime, @firm int, @refid int as begin
 select b.grpid, c.groupname, count(distinct a.inv_no) as nob, sum(a.qty) as qty, sum(a.qty*a.rate) as amount,
 sum(a.disc_amt) as discount, sum(a.vatamt) as vat, sum(a.qty*a.rate-a.disc_amt+a.vatamt) as net
 from opdrec a join opdbill d on a.inv_no=d.inv_no left join service b on a.servid=b.servid left join servgroup c on b.grpid=c.grpid
 where d.refid=@refid and a.ddate between @init and @final and d.firm = case when @firm=0 then d.firm else @firm end
 group by b.grpid, c.groupname order by c.groupname end ");
            InstallProcedures.Create("sp_GrpwiseSelect", sb, "api/GrpwiseSelect", FormId);
        }

        /// <summary>The referers of a speciality (RefererSelectBySpid_dt).</summary>
        public void RefererSelectBySpid()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_RefererSelectBySpid @sp_id int as begin
 select refid, sp_id, referer from referer where isnull(sp_id,0) = case when @sp_id=0 then isnull(sp_id,0) else @sp_id end
 order by referer end ");
            InstallProcedures.Create("sp_RefererSelectBySpid", sb, "api/RefererSelectBySpid", FormId);
        }
    }
}
