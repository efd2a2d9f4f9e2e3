namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>Installs the procedure of the Current Change Report (form 125).</summary>
    public class CurrentChangeReportModify
    {
        public void DropProc() => InstallProcedures.Drop("sp_CurrentChangeReportSelect");

        /// <summary>Every invoice whose change is still to be handed back.</summary>
        public void CurrentChangeReportSelect() => InstallProcedures.Create("sp_CurrentChangeReportSelect", @"
 create procedure sp_CurrentChangeReportSelect
 as
 select a.*, b.pname, c.bs_date, a.change-a.paid as balance
 from change a left join member b on a.hospid=b.hospid
 left join calendar c on a.ddate=c.ad_date
 where a.change<>a.paid order by a.ddate ", 125);
    }
}
