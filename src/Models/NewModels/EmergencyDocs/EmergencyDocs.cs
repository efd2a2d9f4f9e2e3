/*
 * Property-only data holders, one or two per record kind, each identified by a single integer key
 * (emergency_id, sn, his_id, intakeoutput_id, operation_id, pathology_id, lama_id or order_id).
 * Most kinds have a paired form type and details type with the same key. Only
 * EmergencyFormUpdate_dt and EmergencyInvestigation_dt carry more than the key.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.EmergencyDocs
{
    #region Emergency Update
    public class EmergencyFormUpdate_dt
    {
        public int emergency_id { get; set; }
        /// <summary>
        /// Date and time of day are held in separate members and nothing here merges them, so a
        /// caller needing one instant must combine ddate's date with ttime.
        /// </summary>
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public TimeSpan ttime { get; set; }
        public int hospid { get; set; }
        /// <summary>
        /// bed_no is the only reference-typed member in this file, so it alone can be null; every
        /// int member defaults to 0 when left unset.
        /// </summary>
        public string bed_no { get; set; }
    }
    #endregion

    #region Emergency Delete
    public class EmergencyFormDelete_dt
    {
        public int emergency_id { get; set; }
    }
    public class EmergencyInvestigation_dt
    {
        public int emergency_id { get; set; }
        /// <summary>
        /// Unlike the delete types, this one also carries a userid beside the emergency key.
        /// </summary>
        public int userid { get; set; }
    }
    
    public class EmergencyFormDetailDelete_dt
    {
        public int emergency_id { get; set; }
    }
    #endregion

    #region Evaluation Delete
    public class EvaluationFormDelete_dt
    {
        public int sn { get; set; }
    }

    public class EvaluationFormDetailsDelete_dt
    {
        public int sn { get; set; }
    }
    #endregion

    #region History Delete
    public class HistoryDelete_dt
    {
        public int his_id { get; set; }
    }

    public class HistoryDetailsDelete_dt
    {
        public int his_id { get; set; }
    }
    #endregion

    #region Observation Delete
    public class ObservartionSheetDelete_dt
    {
        public int sn { get; set; }
    }

    public class ObservationSheetDetailsDelete_dt
    {
        public int sn { get; set; }
    }
    #endregion
    
    #region IntakeOutput Delete
    public class IntakeOutputDelete_dt
    {
        public int intakeoutput_id { get; set; }
    }

    public class IntakeOutputDetailDelete_dt
    {
        public int intakeoutput_id { get; set; }
    }
    #endregion

    #region OperationNote Delete
    public class OperationNoteDelete_dt
    {
        public int operation_id { get; set; }
    }
    #endregion

    #region Pathology Delete
    public class PathologyDelete_dt
    {
        public int pathology_id { get; set; }
    }

    public class pathologyDetailsDelete_dt
    {
        public int pathology_id { get; set; }
    }
    #endregion

    #region Lama Delete
    public class LamaFormDelete_dt
    {
        public int lama_id { get; set; }
    }

    public class LamaFormDetailsDelete_dt
    {
        public int lama_id { get; set; }
    }
    #endregion

    #region Tretment Delete
    public class TreatmentFormDelete_dt
    {
        /// <summary>
        /// Both treatment types use order_id as their key rather than an id named after the form.
        /// </summary>
        public int order_id { get; set; }
    }

    public class TreatmentFormDetailsDelete_dt
    {
        public int order_id { get; set; }
    }
    #endregion
}
