using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedure of the Patient Record page (webmenusys form 277,
    /// /Billing/ReportSection/PatientRecord). DropProc must run first, because the text uses a
    /// plain CREATE PROCEDURE.
    /// </summary>
    public class PatientRecordModify
    {
        private const int FormId = 277;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_PatientRecMemGet");
        }

        /// <summary>
        /// The patients registered (member.ddate) in the range whose name, hospid or telephone
        /// contains the search text.
        /// </summary>
        public void PatientRecMemGet()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_PatientRecMemGet @init datetime, @final datetime, @search varchar(50) as begin
 select a.ddate, c.bs_date, a.hospid, a.pname, a.address, a.sex, a.telephone, a.dob, b.orgname
 from member a left join organiz b on a.orgid=b.orgid left join calendar c on a.ddate=c.ad_date
 where a.ddate between @init and @final
 and (a.pname like '%'+@search+'%' or a.hospid like '%'+@search+'%' or a.telephone like '%'+@search+'%') order by a.hospid end ");
            InstallProcedures.Create("sp_PatientRecMemGet", sb, "api/PatientRecMemGet", FormId);
        }
    }
}
