using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedure of the Bed Booking page (form 169). DropProc must run first, because
    /// CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class BedBookingModify
    {
        public void DropProc()
        {
            InstallProcedures.Drop("sp_BedBookingInsert");
        }

        /// <summary>
        /// Books a bed for an admitted patient. The bed keeps its remarkstype, so it is still
        /// offered as vacant with book = 'Y' (sp_BedrackListSelect), and discharge leaves a booked
        /// bed linked to its patient. The bedrec row carries booked = 1, which the census
        /// procedures leave out.
        /// </summary>
        public void BedBookingInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_BedBookingInsert (@ipdno int, @bedno varchar(20), @ddate datetime, @billtime varchar(15)) ");
            sb.Append(" as begin ");
            sb.Append(InstallProcedures.InTransaction(@" update bedrack set ipdno=@ipdno, admitdate=@ddate, booked=1 where bedno=@bedno 
 insert into bedrec (ipdno, ddate, bedno, billtime, booked) values (@ipdno, @ddate, @bedno, @billtime, 1) "));
            sb.Append(" end ");
            InstallProcedures.Create("sp_BedBookingInsert", sb, "api/BedBooking/Insert", 169);
        }
    }
}
