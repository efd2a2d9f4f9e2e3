/*
 * Plain data shapes for EMR, consent, admission, emergency, examination and pain-chart operations,
 * each holding only public auto-properties with no logic or validation. Several form insert, read
 * and report families, where the later members repeat the earlier fields and add more. Value-type
 * fields never hold null, so an unset int, bool or DateTime reads as 0, false or DateTime.MinValue
 * and cannot be told apart from a real value.
 */
using System;


namespace belmedor.api.Belmedor.Models.NewModels.EMRDocs
{
    /// <summary>
    /// Only inv_no can be null here, and ipd and discharge are separate bools, so nothing stops
    /// both from being true.
    /// </summary>
    public class EMRPatientHistoryByHospid_dt
    {
        public DateTime ddate { get; set; }
        public int hospid { get; set; }
        public string inv_no { get; set; }
        public int ipdno { get; set; }
        public bool ipd { get; set; }
        public bool discharge { get; set; }
        public int counts { get; set; }
    }

    public class ConsentFormDetailBulkInsert_dt
    {
        public string inv_no { get; set; }
        public int userid { get; set; }
        public DateTime ddate { get; set; }
        public int hospid { get; set; }
        public int ipdno { get; set; }
    }

    /// <summary>
    /// Keeps admission_id as an int, and the delete shape below holds only admission_id and
    /// form_type from this one.
    /// </summary>
    public class EmrAdmissionRecordsDetailUpdate_dt
    {
        public int admission_id { get; set; }
        public string title { get; set; }
        public string form_type { get; set; }
        public string result { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
    }

    public class EmrAdmissionRecordsDetailDelete_dt
    {
        public int admission_id { get; set; }
        public string form_type { get; set; }
    }

    public class EmrAdmissionFormInsert_dt
    {
        public string inv_no { get; set; }
        public int hospid { get; set; }
        public int userid { get; set; }
        public string title { get; set; }
        public string result { get; set; }
        public DateTime ddate { get; set; }
        public int refid { get; set; }
    }

    /// <summary>
    /// This shape and the select shape have the same two fields, while the delete shape keeps only
    /// inv_no.
    /// </summary>
    public class EmergencyFormDetailsBulkInsert_dt
    {
        public string inv_no { get; set; }
        public int userid { get; set; }
    }

    public class EmergencyFormDetailsSelect_dt
    {
        public string inv_no { get; set; }
        public int userid { get; set; }
    }

    public class EmergencyFormDetailsDelete_dt
    {
        public string inv_no { get; set; }
    }

    /// <summary>
    /// Has no inv_no, ipdno or admission_id, only userid, so its own fields cannot tie a row to an
    /// admission.
    /// </summary>
    public class TempEmrExaminationSheet_dt
    {
        public string title { get; set; }
        public string result { get; set; }
        public bool tick_mark { get; set; }
        public string form_group { get; set; }
        public int userid { get; set; }
    }


    public class EmrExaminationSheet_dt
    {
        public DateTime ddate { get; set; }
        public int ipdno { get; set; }
        public int admission_id { get; set; }
        public int userid { get; set; }
        public string inv_no { get; set; }
    }

    /// <summary>
    /// time is a string kept apart from ddate, and pain_score and output are strings too, so the
    /// types enforce no numeric range or time format.
    /// </summary>
    public class PainScoringChartDataInsert_dt
    {
        public int admission_id { get; set; }
        public DateTime ddate { get; set; }
        public string time { get; set; }
        public string injection { get; set; }
        public string pain_score { get; set; }
        public string output { get; set; }
        public string sedation_status { get; set; }
    }

    /// <summary>
    /// Repeats every insert field and adds an int sn.
    /// </summary>
    public class PainScoringChartDataGet_dt
    {
        public int sn { get; set; }
        public int admission_id { get; set; }
        public DateTime ddate { get; set; }
        public string time { get; set; }
        public string injection { get; set; }
        public string pain_score { get; set; }
        public string output { get; set; }
        public string sedation_status { get; set; }
    }


    /// <summary>
    /// Repeats the read shape and adds ipdno and inv_no.
    /// </summary>
    public class PainScoringChartReport_dt
    {
        public int sn { get; set; }
        public int admission_id { get; set; }
        public DateTime ddate { get; set; }
        public string time { get; set; }
        public string injection { get; set; }
        public string pain_score { get; set; }
        public string output { get; set; }
        public string sedation_status { get; set; }
        public int ipdno { get; set; }
        public string inv_no { get; set; }
    }

    /// <summary>
    /// admission_id is a string in this shape and the next two but an int in the admission and pain
    /// chart shapes, so a value that moves between them needs converting, for example 42 to "42".
    /// </summary>
    public class EmrDetailsInsert_dt
    {
        public string admission_id { get; set; }
        public string title { get; set; }
        public string result { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public int ipdno { get; set; }
        public string inv_no { get; set; }
    }

    public class EmrDetailsDelete_dt
    {
        public string admission_id { get; set; }
    }

    public class EmrDetailsSelect_dt
    {
        public int sn { get; set; }
        public string admission_id { get; set; }
        public string title { get; set; }
        public string result { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public int ipdno { get; set; }
        public string inv_no { get; set; }
    }

    public class EmrMasterDelete_dt
    {
        public string inv_no { get; set; }
    }

    public class HisExamFindDelete_dt
    {
        public string inv_no { get; set; }
    }

}
