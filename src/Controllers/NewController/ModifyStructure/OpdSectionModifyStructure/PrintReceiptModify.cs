namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>Installs the procedures of the Print Invoice (form 114).</summary>
    public class PrintReceiptModify
    {
        public void DropProc() => InstallProcedures.Drop("sp_PrintReceiptSelect", "sp_PrintReceiptServiceSelect");

        /// <summary>One receipt with its patient, date and user, for printing.</summary>
        public void PrintReceiptSelect() => InstallProcedures.Create("sp_PrintReceiptSelect", @"
 create procedure sp_PrintReceiptSelect @r_no varchar(11)
 as
 select a.*, b.pname, b.address, c.bs_date, d.username, dbo.inwords(a.amount)+' ONLY.' as inwords
 from receipt a left join member b on a.hospid=b.hospid
 left join calendar c on a.ddate=c.ad_date
 left join userlist d on a.[user]=d.userid
 where a.r_no=@r_no ", 114);

        /// <summary>The services of the receipt's invoice.</summary>
        public void SerivceSelect() => InstallProcedures.Create("sp_PrintReceiptServiceSelect", @"
 create procedure sp_PrintReceiptServiceSelect @inv_no varchar(11)
 as
 select a.servid, b.servname, a.qty, a.rate, a.qty*a.rate as amt from opdrec a left join service b on a.servid=b.servid
 where a.inv_no=@inv_no order by a.sn ", 114);
    }
}
