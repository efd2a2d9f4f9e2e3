using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedure of the Bed Booked Clear page (form 170). DropProc must run first,
    /// because CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class BedBookedClearModify
    {
        public void DropProc()
        {
            InstallProcedures.Drop("sp_BedBookedClearInsert");
        }

        /// <summary>
        /// Releases a booked bed: the booking flag and the patient link set by sp_BedBookingInsert
        /// are cleared. A bed that is not booked is left as it is.
        /// </summary>
        public void BedBookedClearInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_BedBookedClearInsert (@bedno varchar(20)) ");
            sb.Append(" as begin ");
            sb.Append(" update bedrack set ipdno=null, admitdate=null, booked=0 where bedno=@bedno and booked=1 ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_BedBookedClearInsert", sb, "api/BedBookedClear/Insert", 170);
        }
    }
}
