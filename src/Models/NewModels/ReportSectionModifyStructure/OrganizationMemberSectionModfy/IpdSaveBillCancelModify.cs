using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure;
using System.Text;

namespace belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy
{
    /// <summary>
    /// Installs the procedure of the IPD Save Bill Cancel page (form 204). DropProc must run first,
    /// because CREATE PROCEDURE fails while a procedure of that name exists.
    /// </summary>
    public class IpdSaveBillCancelModify
    {
        public void DropProc()
        {
            InstallProcedures.Drop("sp_IpdSaveBillCancel");
        }

        /// <summary>
        /// Marks one saved IPD bill canceled. The parameters are those of IpdSaveBillCancel_dt
        /// (inv_no, user); opdbill has no column for the cancelling user, so @user is taken and
        /// not stored.
        /// </summary>
        public void IpdSaveBillCancel()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(" create procedure sp_IpdSaveBillCancel (@inv_no varchar(11), @user int) ");
            sb.Append(" as begin ");
            sb.Append(" update opdbill set canceled=1 where inv_no=@inv_no and ipd=1 ");
            sb.Append(" end ");
            InstallProcedures.Create("sp_IpdSaveBillCancel", sb, "api/IpdSaveBillCancel", 204);
        }
    }
}
