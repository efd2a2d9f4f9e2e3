/*
 * Installs the procedures the Print Bill Copy form uses to reprint an OPD bill, each logged under
 * form 112. A bill is picked by date or invoice. Its service lines, receipts and panel lines are
 * then read by inv_no, and the update counts the print, turning a NULL print_count into 1 on the
 * first copy.
 */
namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>Installs the procedures of the Print Bill Copy (form 112).</summary>
    public class PrintBillCopyModify
    {
        /// <summary>
        /// Drops all five procedures made below, which has to happen before they can be created
        /// again.
        /// </summary>
        public void DropProc() => InstallProcedures.Drop("sp_PrintBillCopyOpdbillSelect", "sp_PrintBillCopyOpdrecSelect",
            "sp_CopyReceiptSelect", "sp_CopyPanelRecSelect", "sp_PrintBillCopyOpdBillUpdate");

        /// <summary>The bills of a day or of one invoice, to pick the one to copy.</summary>
        public void OpdbillSelect() => InstallProcedures.Create("sp_PrintBillCopyOpdbillSelect", @"
 create procedure sp_PrintBillCopyOpdbillSelect @ddate datetime, @inv_no varchar(11)
 as
 select a.inv_no, a.ddate, a.hospid, b.pname, a.amount, a.discount, a.vat, a.paid, a.due, a.print_count
 from opdbill a left join member b on a.hospid=b.hospid
 where a.ddate=@ddate or a.inv_no=@inv_no order by a.inv_no ", 112);

        /// <summary>
        /// The left join keeps a line whose servid has no service row; its servname is then NULL.
        /// </summary>
        public void OpdrecSelect() => InstallProcedures.Create("sp_PrintBillCopyOpdrecSelect", @"
 create procedure sp_PrintBillCopyOpdrecSelect @inv_no varchar(11)
 as
 select a.*, b.servname from opdrec a left join service b on a.servid=b.servid where a.inv_no=@inv_no order by a.sn ", 112);

        /// <summary>
        /// Returns every receipt of the invoice in date order, so a bill with later due payments
        /// shows all of them.
        /// </summary>
        public void CopyReceiptSelect() => InstallProcedures.Create("sp_CopyReceiptSelect", @"
 create procedure sp_CopyReceiptSelect @inv_no varchar(11)
 as
 select * from receipt where inv_no=@inv_no order by ddate ", 112);

        /// <summary>
        /// Has no ORDER BY, so the panel lines come back in no guaranteed order.
        /// </summary>
        public void CopyPanelRecSelect() => InstallProcedures.Create("sp_CopyPanelRecSelect", @"
 create procedure sp_CopyPanelRecSelect @inv_no varchar(11)
 as
 select a.*, b.servname from panelrec a left join service b on a.servid=b.servid where a.inv_no=@inv_no ", 112);

        /// <summary>Counts one more print of the bill (PrintBillCopyOpdbillUpdate_dt).</summary>
        public void PrintBillCopyOpdBillUpdate() => InstallProcedures.Create("sp_PrintBillCopyOpdBillUpdate", @"
 create procedure sp_PrintBillCopyOpdBillUpdate @inv_no varchar(11)
 as
 update opdbill set print_count=isnull(print_count,0)+1 where inv_no=@inv_no ", 112);
    }
}
