/*
 * Installs the four stored procedures behind the Advance Receipt form and logs each outcome under
 * form 122. Each create issues a plain CREATE PROCEDURE, which fails on an existing name, so
 * DropProc has to run first when reinstalling. A failed create is written to the console and
 * logged with status 0, and the install carries on. The new-member insert takes the next hospid
 * and advance sn as max plus one. It writes the member and advance rows inside one transaction, so
 * if the advance insert fails the member row is rolled back too.
 */
namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>Installs the procedures of the Advance Receipt (form 122).</summary>
    public class AdvanceReceiptModify
    {
        /// <summary>
        /// Names exactly the four procedures that the create methods below make; a name left out
        /// here would make its create fail on reinstall.
        /// </summary>
        public void DropProc() => InstallProcedures.Drop("sp_AccodeCardSelect", "sp_AdvanceNewMemberInsert", "sp_AdvanceOldMemberInsert", "sp_AdvanceMemberSelect");

        /// <summary>The accounts an advance may be paid into by card.</summary>
        public void AccodeCardSelect() => InstallProcedures.Create("sp_AccodeCardSelect", @"
 create procedure sp_AccodeCardSelect
 as
 select ac_code, particular from ac_code_view where billmode='CARD' order by particular ", 122);

        /// <summary>A new patient (the next hospid) and the advance he pays.</summary>
        public void AdvanceNewMemberInsert() => InstallProcedures.Create("sp_AdvanceNewMemberInsert", @"
 create procedure sp_AdvanceNewMemberInsert @ddate datetime, @pname varchar(100), @address varchar(100),
 @telephone varchar(30), @sex varchar(6), @amount numeric(12,2), @ac_code int, @remarks varchar(100), @user int
 as" + InstallProcedures.InTransaction(@"
 declare @hospid int, @sn int
 select @hospid=isnull(max(hospid),0)+1 from member
 select @sn=isnull(max(sn),0)+1 from advance
 insert into member (hospid, ddate, pname, address, telephone, sex) values (@hospid, @ddate, @pname, @address, @telephone, @sex)
 insert into advance (sn, ddate, hospid, amount, paid, ac_code, remarks, [user]) values (@sn, @ddate, @hospid, @amount, 0, @ac_code, @remarks, @user)
 select @sn as sn, @hospid as hospid"), 122);

        /// <summary>The advance a registered patient pays.</summary>
        public void AdvanceOldMemberInsert() => InstallProcedures.Create("sp_AdvanceOldMemberInsert", @"
 create procedure sp_AdvanceOldMemberInsert @ddate datetime, @hospid int, @amount numeric(12,2), @ac_code int,
 @remarks varchar(100), @user int
 as
 declare @sn int
 select @sn=isnull(max(sn),0)+1 from advance
 insert into advance (sn, ddate, hospid, amount, paid, ac_code, remarks, [user]) values (@sn, @ddate, @hospid, @amount, 0, @ac_code, @remarks, @user)
 select @sn as sn ", 122);

        /// <summary>A patient's advances.</summary>
        public void AdvanceMemberSelect() => InstallProcedures.Create("sp_AdvanceMemberSelect", @"
 create procedure sp_AdvanceMemberSelect @hospid int
 as
 select a.*, b.pname, b.address from advance a left join member b on a.hospid=b.hospid
 where a.hospid=@hospid order by a.ddate ", 122);
    }
}
