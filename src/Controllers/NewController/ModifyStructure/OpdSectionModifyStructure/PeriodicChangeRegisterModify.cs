/*
 * Installs the procedure behind form 126, which lists change rows from @initdate to @finaldate
 * inclusive, with the patient, the calendar's bs_date and the user.
 */
namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>Installs the procedure of the Periodic Change Register (form 126).</summary>
    public class PeriodicChangeRegisterModify
    {
        /// <summary>
        /// Must run before the create below: SQL Server refuses CREATE PROCEDURE for an existing
        /// name, and that failure is only logged.
        /// </summary>
        public void DropProc() => InstallProcedures.Drop("sp_PeriodicChangeRegisterSelect");

        /// <summary>The change recorded between two dates.</summary>
        public void PeriodicChangeRegisterSelect() => InstallProcedures.Create("sp_PeriodicChangeRegisterSelect", @"
 create procedure sp_PeriodicChangeRegisterSelect @initdate datetime, @finaldate datetime
 as
 select a.*, b.pname, c.bs_date, d.username
 from change a left join member b on a.hospid=b.hospid
 left join calendar c on a.ddate=c.ad_date
 left join userlist d on a.[user]=d.userid
 where a.ddate>=@initdate and a.ddate<=@finaldate order by a.ddate, a.sn ", 126);
    }
}
