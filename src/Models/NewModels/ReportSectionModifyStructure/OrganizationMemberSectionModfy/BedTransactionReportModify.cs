using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Bed Transaction Report page (form 198). DropProc must run
    /// first, because CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class BedTransactionReportModify
    {
        private const int FormId = 198;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_BedTransInPatientSelect", "sp_BedTransactionReport");
        }

        /// <summary>
        /// Lists admissions, current and discharged, to pick the patient whose bed moves are shown.
        /// @search matches the name or the IPD number.
        /// </summary>
        public void BedTransInPatientSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_BedTransInPatientSelect @search varchar(50) 
 as begin 
 select a.ipdno, a.hospid, b.pname, b.address, b.sex, a.ddate, c.bs_date, a.bedno, a.discharge 
  from inpatient a left join member b on a.hospid=b.hospid 
  left join calendar c on a.ddate=c.ad_date 
  where b.pname like '%'+@search+'%' or a.ipdno like '%'+@search+'%' 
  order by a.ipdno desc 
 end ");
            InstallProcedures.Create("sp_BedTransInPatientSelect", sb, "api/BedTransactionReport/InPatientSelect", FormId);
        }

        /// <summary>
        /// Lists the bedrec rows of one admission (admission bed, transfers and bookings) in the
        /// order they were written, with each bed's ward.
        /// </summary>
        public void BedTransactionReport()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@" create procedure sp_BedTransactionReport @ipdno int 
 as begin 
 select a.*, b.bs_date, d.particular as ward, f.pname 
  from bedrec a left join calendar b on a.ddate=b.ad_date 
  left join bedrack c on a.bedno=c.bedno 
  left join ward d on c.wardno=d.wardno 
  left join inpatient e on a.ipdno=e.ipdno 
  left join member f on e.hospid=f.hospid 
  where a.ipdno=@ipdno 
  order by a.ddate, a.billtime 
 end ");
            InstallProcedures.Create("sp_BedTransactionReport", sb, "api/BedTransactionReport/Select", FormId);
        }
    }
}
