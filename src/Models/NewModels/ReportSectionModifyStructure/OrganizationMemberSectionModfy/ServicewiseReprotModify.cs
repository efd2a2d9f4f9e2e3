using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedure of the Servicewise Report page of the organisation member section
    /// (webmenusys form 291, /Billing/ReportSection/OrganizationMemberSection/ServicewiseReport).
    /// DropProc must run first, because the text uses a plain CREATE PROCEDURE.
    /// </summary>
    public class ServicewiseReprotModify
    {
        private const int FormId = 291;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_ServwiseRptGet");
        }

        /// <summary>
        /// The credit OPD lines of members (member = 1) of an organisation (@orgid 0 means every
        /// organisation) summed per service.
        /// </summary>
        public void ServwiseRptGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServwiseRptGet @init datetime, @final datetime, @orgid int as begin
 select r.servid, s.servname, sum(r.qty) as qty, sum(r.qty*r.rate) as amount, sum(r.disc_amt) as discount, sum(r.vatamt) as tax,
 sum(r.qty*r.rate-r.disc_amt+r.vatamt) as total
 from opdrec r join opdbill d on r.inv_no=d.inv_no join member m on r.hospid=m.hospid left join service s on r.servid=s.servid
 where d.p_type='Credit' and m.member=1 and isnull(m.orgid,0) = case when @orgid=0 then isnull(m.orgid,0) else @orgid end
 and r.ddate between @init and @final group by r.servid, s.servname order by s.servname end ");
            InstallProcedures.Create("sp_ServwiseRptGet", sb, "api/ServwiseRptGet", FormId);
        }
    }
}
