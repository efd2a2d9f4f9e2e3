using System;

namespace belmedor.api.Belmedor.Models.NewEntities
{
    /// <summary>
    /// The parameters of sp_admissionRecord_InsertOrUpdate and of every EMR record header insert
    /// (sp_EmrClinicalProgressRecordInsert ... sp_EmrEncounterFormInsert), which are also the
    /// columns of the header tables (admission_records, emr_*_records) that they return.
    /// </summary>
    public class EmrAdmissionForm_dt
    {
        public int admission_id { get; set; }
        public string fy { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public int ipdno { get; set; }
        public int hospid { get; set; }
        public int refid { get; set; }
        public int firm { get; set; }
        public string inv_no { get; set; }
        public bool ipd { get; set; }
    }

    /// <summary>
    /// The parameters of sp_EmrAdmissionRecordsDetailInsert, which are the columns of
    /// admission_records_detail that its select procedures return.
    /// </summary>
    public class EmrAdmissionRecordsDetailInsert_dt
    {
        public int sn { get; set; }
        public int admission_id { get; set; }
        public string title { get; set; }
        public string result { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public int ipdno { get; set; }
        public string form_type { get; set; }
        public string inv_no { get; set; }
    }

    /// <summary>
    /// A staged admission form row of one user, moved to the patient's inv_no by
    /// sp_TempAdmissionFormDetailBulkInsert (inv_no, userid): the fields of sp_EmrAdmissionFormInsert
    /// other than inv_no.
    /// </summary>
    public class TempEmergencyFormDetailsInsert_dt
    {
        public string title { get; set; }
        public string result { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public int hospid { get; set; }
        public int refid { get; set; }
    }

    /// <summary>
    /// The columns of a saved EmergencyExaminationSheet row that both its selects return.
    /// </summary>
    public abstract class EmrExaminationSheetRow
    {
        public int sn { get; set; }
        public int admission_id { get; set; }
        public string title { get; set; }
        public string result { get; set; }
        public bool tick_mark { get; set; }
        public string form_group { get; set; }
        public DateTime ddate { get; set; }
    }

    /// <summary>
    /// A row of sp_EmergencyExaminationSheetSelect: the saved sheet row with the patient's MEMBER
    /// details and age.
    /// </summary>
    public class EmrExaminationSheetGet_dt : EmrExaminationSheetRow
    {
        public string PNAME { get; set; }
        public string ADDRESS { get; set; }
        public string contact { get; set; }
        public string MartialStatus { get; set; }
        public string sex { get; set; }
        public int age { get; set; }
    }

    /// <summary>
    /// A row of EmergencyExaminationSheet (sp_EmrEmergencyExaminationSheetReport,
    /// sp_EmergencyExaminationSheetGetByTitle).
    /// </summary>
    public class EmrExaminationSheetReport_dt : EmrExaminationSheetRow
    {
        public int ipdno { get; set; }
        public int userid { get; set; }
        public string inv_no { get; set; }
    }

    /// <summary>
    /// A row of sp_PatientReport.
    /// </summary>
    public class PatientReport_dt
    {
        public int hospid { get; set; }
        public string pname { get; set; }
        public string diagnosis { get; set; }
        public string referer { get; set; }
        public int age { get; set; }
        public string sex { get; set; }
        public string telephone { get; set; }
        public string Cases { get; set; }
    }
}
