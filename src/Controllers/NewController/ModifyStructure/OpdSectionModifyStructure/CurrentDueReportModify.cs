namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>
    /// Installs the Current Due Report (form 118): the report table tOpdBillDue1, filled per
    /// user, and the procedures that fill and read it (rows as tOpdBilldue1Total_dt for the total).
    /// </summary>
    public class CurrentDueReportModify
    {
        public void DropProc() => InstallProcedures.Drop("sp_CurrentDueReportSelect", "sp_tOpdbillDue1Select", "sp_tOpdbillDue1TotalSelect");

        public void tOpdBillDue() => InstallProcedures.Execute(@"
 if not exists (select name from sys.tables where name = 'tOpdBillDue1')
 create table tOpdBillDue1 (userid int, inv_no varchar(11), ddate datetime, hospid int, pname varchar(100),
 invamt float, due float) ");

        /// <summary>Fills the user's report rows with the bills still due.</summary>
        public void CurrentDueReportSelect() => InstallProcedures.Create("sp_CurrentDueReportSelect", @"
 create procedure sp_CurrentDueReportSelect @userid int
 as
 delete from tOpdBillDue1 where userid=@userid
 insert into tOpdBillDue1 (userid, inv_no, ddate, hospid, pname, invamt, due)
 select @userid, a.inv_no, a.ddate, a.hospid, b.pname, a.amount-a.discount+a.vat, a.due
 from opdbill a left join member b on a.hospid=b.hospid
 where a.due>0 and isnull(a.canceled,0)=0 ", 118);

        public void TOpdbillDue1Select() => InstallProcedures.Create("sp_tOpdbillDue1Select", @"
 create procedure sp_tOpdbillDue1Select @userid int
 as
 select * from tOpdBillDue1 where userid=@userid order by ddate, inv_no ", 118);

        public void TOpdbillDue1TotalSelect() => InstallProcedures.Create("sp_tOpdbillDue1TotalSelect", @"
 create procedure sp_tOpdbillDue1TotalSelect @userid int
 as
 select isnull(sum(invamt),0) as invamt, isnull(sum(due),0) as due from tOpdBillDue1 where userid=@userid ", 118);
    }
}
