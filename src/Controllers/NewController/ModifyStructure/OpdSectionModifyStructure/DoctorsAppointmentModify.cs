/*
 * Installs the stored procedures behind form 147, which keep each doctor's weekday hours in
 * referer_time. Each install method creates one procedure through InstallProcedures.Create, which
 * logs the outcome under 147. DropProc has to run first, because CREATE PROCEDURE fails on a name
 * that already exists and that failure is only logged. sp_DoctorAppForm deletes and then inserts,
 * so saving a doctor's day replaces any earlier rows for it. sp_DoctorAvailableTimeByDay matches
 * days against datename(weekday, @ddate), so days must hold the weekday name as the server spells
 * it.
 */
namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    /// <summary>
    /// Installs the procedures of the Doctors Appointment (form 147): a doctor's days and hours
    /// in referer_time, read as GetDoctorAvilabledays_dt, DoctorAppGetTimeSlot_dt and
    /// DoctorTimeSlot_dt rows.
    /// </summary>
    public class DoctorsAppointmentModify
    {
        /// <summary>
        /// Lists all six procedures of this class; a procedure added here must also be added to
        /// this list, or its create will fail on reinstall.
        /// </summary>
        public void DropProc() => InstallProcedures.Drop("sp_DoctorAppForm", "sp_AllDocSelect", "sp_DocAppAllTimSlotByDaySelect",
            "sp_DocTimeSlotbyRefidSelect", "sp_DocDayAvilableByRefidSelect", "sp_DoctorAvailableTimeByDay");

        /// <summary>Saves a doctor's hours on a weekday.</summary>
        public void DoctorAppForm() => InstallProcedures.Create("sp_DoctorAppForm", @"
 create procedure sp_DoctorAppForm @refid int, @days varchar(10), @intime varchar(10), @outtime varchar(10)
 as
 delete from referer_time where refid=@refid and days=@days
 insert into referer_time (refid, days, intime, outtime) values (@refid, @days, @intime, @outtime) ", 147);

        /// <summary>
        /// Only doctors with status 'Active' are listed. The left join keeps a doctor whose sp_id
        /// has no speciality, with a null speciality.
        /// </summary>
        public void AllDocSelect() => InstallProcedures.Create("sp_AllDocSelect", @"
 create procedure sp_AllDocSelect
 as
 select a.refid, a.referer, b.detail as speciality from referer a left join speciality b on a.sp_id=b.sp_id
 where a.status='Active' order by a.referer ", 147);

        /// <summary>Every doctor's hours on a weekday.</summary>
        public void DocAppAllTimSlotByDaySelect() => InstallProcedures.Create("sp_DocAppAllTimSlotByDaySelect", @"
 create procedure sp_DocAppAllTimSlotByDaySelect @days varchar(10)
 as
 select a.refid, b.referer, a.intime, a.outtime from referer_time a left join referer b on a.refid=b.refid
 where a.days=@days order by b.referer ", 147);

        /// <summary>
        /// Returns no rows when the doctor has no hours saved for that day.
        /// </summary>
        public void DocTimeSlotbyRefidSelect() => InstallProcedures.Create("sp_DocTimeSlotbyRefidSelect", @"
 create procedure sp_DocTimeSlotbyRefidSelect @refid int, @days varchar(10)
 as
 select intime, outtime from referer_time where refid=@refid and days=@days ", 147);

        /// <summary>
        /// sn is returned as text, under the alias sn.
        /// </summary>
        public void DocDayAvilableByRefidSelect() => InstallProcedures.Create("sp_DocDayAvilableByRefidSelect", @"
 create procedure sp_DocDayAvilableByRefidSelect @refid int
 as
 select cast(sn as varchar) as sn, days as dayname from referer_time where refid=@refid order by sn ", 147);

        /// <summary>The doctor's hours on the weekday of a date, as one text.</summary>
        public void DoctorAvailableTimeByDay() => InstallProcedures.Create("sp_DoctorAvailableTimeByDay", @"
 create procedure sp_DoctorAvailableTimeByDay @refid int, @ddate datetime
 as
 select intime+' - '+outtime as timeslot from referer_time where refid=@refid and days=datename(weekday, @ddate) ", 147);
    }
}
