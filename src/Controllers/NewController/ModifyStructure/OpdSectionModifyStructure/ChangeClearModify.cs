namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>Installs the procedures of the Change Clear (form 121).</summary>
    public class ChangeClearModify
    {
        public void DropProc() => InstallProcedures.Drop("sp_ChangeClearPatientList", "sp_PatientChangeUpdate");

        /// <summary>The change not yet handed back, one row per invoice.</summary>
        public void PatientList() => InstallProcedures.Create("sp_ChangeClearPatientList", @"
 create procedure sp_ChangeClearPatientList @search varchar(50)
 as
 select a.sn, a.ddate, a.inv_no, a.hospid, b.pname, a.change, a.paid, a.change-a.paid as balance
 from change a left join member b on a.hospid=b.hospid
 where a.change<>a.paid and (b.pname like '%'+@search+'%' or a.inv_no like '%'+@search+'%')
 order by a.ddate ", 121);

        /// <summary>Hands back change on an invoice.</summary>
        public void PatientChangeUpdate() => InstallProcedures.Create("sp_PatientChangeUpdate", @"
 create procedure sp_PatientChangeUpdate @sn int, @paid numeric(12,2), @user int
 as
 update change set paid=paid+@paid, [user]=@user where sn=@sn ", 121);
    }
}
