using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedure of the Service Center Report page (webmenusys form 292,
    /// /Billing/ReportSection/OrganizationMemberSection/ServiceCenterReport). DropProc must run
    /// first, because the text uses a plain CREATE PROCEDURE.
    /// </summary>
    public class ServiceCenterReprotModify
    {
        private const int FormId = 292;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_ServCenterRptGet");
        }

        /// <summary>
        /// The credit OPD lines of one service group (service centre) with the patient and the
        /// patient's organisation, the columns of the pharmacy's sp_ServiceCentreReport.
        /// </summary>
        public void ServCenterRptGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_ServCenterRptGet @init datetime, @final datetime, @grpid int as begin
 select r.ddate, c.bs_date, r.inv_no, r.servid, s.servname, m.pname, o.orgname, r.qty*r.rate as amount, r.disc_amt as discount,
 r.vatamt as tax, r.qty*r.rate-r.disc_amt+r.vatamt as total
 from opdrec r join opdbill d on r.inv_no=d.inv_no join service s on r.servid=s.servid join member m on r.hospid=m.hospid
 left join organiz o on m.orgid=o.orgid left join calendar c on r.ddate=c.ad_date
 where d.p_type='Credit' and s.grpid=@grpid and r.ddate between @init and @final order by r.ddate, r.inv_no end ");
            InstallProcedures.Create("sp_ServCenterRptGet", sb, "api/ServCenterRptGet", FormId);
        }
    }
}
