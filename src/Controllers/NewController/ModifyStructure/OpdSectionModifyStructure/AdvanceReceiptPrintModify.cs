namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>Installs the procedure of the Advance Receipt Print (form 124).</summary>
    public class AdvanceReceiptPrintModify
    {
        public void DropProc() => InstallProcedures.Drop("sp_AdvanceReceiptPrintSelect");

        /// <summary>One advance receipt with its patient, date and user, for printing.</summary>
        public void AdvanceReceiptPrintSelect() => InstallProcedures.Create("sp_AdvanceReceiptPrintSelect", @"
 create procedure sp_AdvanceReceiptPrintSelect @sn int
 as
 select a.*, b.pname, b.address, b.telephone, c.bs_date, d.username, dbo.inwords(a.amount)+' ONLY.' as inwords
 from advance a left join member b on a.hospid=b.hospid
 left join calendar c on a.ddate=c.ad_date
 left join userlist d on a.[user]=d.userid
 where a.sn=@sn ", 124);
    }
}
