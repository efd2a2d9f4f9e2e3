namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>Installs the procedure of the Advance Clear Report (form 127).</summary>
    public class AdvanceClearReportModify
    {
        public void DropProc() => InstallProcedures.Drop("sp_AdvanceClearReportSelect");

        /// <summary>The advances cleared between two dates, with the patient and the user who cleared them.</summary>
        public void AdvanceClearReportSelect() => InstallProcedures.Create("sp_AdvanceClearReportSelect", @"
 create procedure sp_AdvanceClearReportSelect @initdate datetime, @finaldate datetime
 as
 select a.*, b.pname, c.bs_date, d.username as clearedby
 from advance a left join member b on a.hospid=b.hospid
 left join calendar c on a.clear_date=c.ad_date
 left join userlist d on a.user1=d.userid
 where a.clear_date>=@initdate and a.clear_date<=@finaldate
 order by a.clear_date ", 127);
    }
}
