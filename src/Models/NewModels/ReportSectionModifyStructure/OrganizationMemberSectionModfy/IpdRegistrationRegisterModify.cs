using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the IPD Registration Register page (form 192). DropProc must run
    /// first, because CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class IpdRegistrationRegisterModify
    {
        private const int FormId = 192;

        // An admission with its patient, its date in the Nepali calendar, referer, consultant,
        // the user who admitted and the ward of its bed.
        private const string AdmissionRows = @" c.bs_date, d.referer, e.referer as consultant, f.username, h.particular as ward 
  from inpatient a left join member b on a.hospid=b.hospid 
  left join calendar c on a.ddate=c.ad_date 
  left join referer d on a.refid=d.refid 
  left join referer e on a.consid=e.refid 
  left join userlist f on a.userid=f.userid 
  left join bedrack g on a.bedno=g.bedno 
  left join ward h on g.wardno=h.wardno ";

        public void DropProc()
        {
            InstallProcedures.Drop("sp_IpdRegistrationRegisterSelectByDateRange", "sp_IpdRegistrationRegisterCountSelectByDateRange",
                "sp_IpdRegistrationRegisterDbClick");
        }

        /// <summary>
        /// Lists the admissions of one firm between @init and @final (both included).
        /// </summary>
        public void IpdRegSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_IpdRegistrationRegisterSelectByDateRange (@init datetime, @final datetime, @firm int) as begin ");
            sb.Append(" select a.*, b.pname, b.address, b.sex, b.telephone, ");
            sb.Append(AdmissionRows);
            sb.Append(" where a.ddate>=@init and a.ddate<=@final and a.firm=@firm ");
            sb.Append(" order by a.ddate, a.ipdno ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_IpdRegistrationRegisterSelectByDateRange", sb, "api/IpdRegistrationRegister/Select", FormId);
        }

        /// <summary>
        /// Counts the admissions the register lists, with the same filters.
        /// IpdRegistrationRegisterCountSelectByDateRange_dt (cnt) is its row.
        /// </summary>
        public void IpdRegCount()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_IpdRegistrationRegisterCountSelectByDateRange (@init datetime, @final datetime, @firm int) as begin ");
            sb.Append(" select count(*) as cnt from inpatient a where a.ddate>=@init and a.ddate<=@final and a.firm=@firm ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_IpdRegistrationRegisterCountSelectByDateRange", sb, "api/IpdRegistrationRegister/Count", FormId);
        }

        /// <summary>
        /// The one admission a register row opens, with more of its patient's details.
        /// </summary>
        public void DbClickReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_IpdRegistrationRegisterDbClick @ipdno int as begin ");
            sb.Append(" select a.*, b.pname, b.address, b.sex, b.telephone, b.dob, b.martialstatus, b.occupation, ");
            sb.Append(AdmissionRows);
            sb.Append(" where a.ipdno=@ipdno ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_IpdRegistrationRegisterDbClick", sb, "api/IpdRegistrationRegister/DbClickReport", FormId);
        }
    }
}
