namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>Installs the procedures of the Due Clear (form 117).</summary>
    public class DueClearModify
    {
        public void DropProc() => InstallProcedures.Drop("sp_DueClearViewSelect", "sp_DueClearSelect", "sp_DueClearInsert");

        /// <summary>The bills still due, found by patient name, hospid or invoice.</summary>
        public void DueClearViewSelect() => InstallProcedures.Create("sp_DueClearViewSelect", @"
 create procedure sp_DueClearViewSelect @search varchar(50)
 as
 select a.inv_no, a.ddate, a.hospid, b.pname, a.amount-a.discount+a.vat as invamt, a.due
 from opdbill a left join member b on a.hospid=b.hospid
 where a.due>0 and (b.pname like '%'+@search+'%' or a.inv_no like '%'+@search+'%' or cast(a.hospid as varchar) = @search)
 order by a.ddate ", 117);

        /// <summary>One due bill (rows as DueClearSelectInvno_dt and more).</summary>
        public void DueClearSelect() => InstallProcedures.Create("sp_DueClearSelect", @"
 create procedure sp_DueClearSelect @inv_no varchar(11)
 as
 select a.inv_no, a.ddate, a.hospid, b.pname, b.address, a.amount, a.discount, a.vat, a.paid, a.due
 from opdbill a left join member b on a.hospid=b.hospid where a.inv_no=@inv_no ", 117);

        /// <summary>A payment of a due bill: a receipt, and the bill's due less the amount.</summary>
        public void DueClearInsert() => InstallProcedures.Create("sp_DueClearInsert", @"
 create procedure sp_DueClearInsert @ddate datetime, @r_no varchar(11), @inv_no varchar(11), @fy varchar(1),
 @billtime varchar(15), @hospid int, @user int, @firm int, @amount numeric(18,2), @remarks varchar(50)
 as" + InstallProcedures.InTransaction(@"
 insert into receipt (ddate, r_no, inv_no, fy, billtime, due, remarks, hospid, [user], firm, amount, canceled, postledger)
 values (@ddate, @r_no, @inv_no, @fy, @billtime, 'YES', @remarks, @hospid, @user, @firm, @amount, 0, 0)
 update opdbill set due=due-@amount, paid=paid+@amount where inv_no=@inv_no"), 117);
    }
}
