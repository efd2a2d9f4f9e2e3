using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedures of the Bed Transfer page (form 171). DropProc must run first,
    /// because CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class BedTransferModify
    {
        private const int FormId = 171;

        public void DropProc()
        {
            InstallProcedures.Drop("sp_BedRackPartSelect", "sp_BedTransferInsert");
        }

        /// <summary>
        /// Returns the ward name (particular) of one bed; BedTransferSelectBedRackParticular_dt is
        /// its row.
        /// </summary>
        public void BedRackPartSelect()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_BedRackPartSelect @bedno varchar(20) ");
            sb.Append(" as begin ");
            sb.Append(" select b.particular from bedrack a left join ward b on a.wardno=b.wardno where a.bedno=@bedno ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_BedRackPartSelect", sb, "api/BedTransfer/SelectBedRackParticular", FormId);
        }

        /// <summary>
        /// Moves a patient from @old_bed to @bedno. The old bed is released the way discharge
        /// releases it (a booked bed keeps its patient), the new bed is occupied, the admission's
        /// bed changes and the move is written to bedrec, as admission writes its first bed.
        /// </summary>
        public void BedTransferInsert()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_BedTransferInsert (@ipdno int, @ddate datetime, @bedno varchar(20), @old_bed varchar(20), ");
            sb.Append(" @billtime varchar(15), @booked int, @inout varchar(1)) ");
            sb.Append(" as begin ");
            sb.Append(InstallProcedures.InTransaction(@" update bedrack set ipdno=null, admitdate=null, remarkstype='Vacant' where bedno=@old_bed and (booked is null or booked = 0) 
 update bedrack set ipdno=@ipdno, admitdate=@ddate, remarkstype='Occupied' where bedno=@bedno 
 update inpatient set bedno=@bedno where ipdno=@ipdno 
 insert into bedrec (ipdno, ddate, bedno, billtime, booked, inout, old_bed) 
 values (@ipdno, @ddate, @bedno, @billtime, @booked, @inout, @old_bed) "));
            sb.Append(" end ");
            InstallProcedures.Create("sp_BedTransferInsert", sb, "api/BedTransfer/Insert", FormId);
        }
    }
}
