/*
 * One flat data class with no behaviour for a follow-up visit, holding hospid, free-text vitals,
 * examination flags and complication flags. It also has a contraceptive flag set with the same
 * names and types as on AbortionDetails_dt.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.MedicalAbortionClientCard
{
    public class Followup_dt
    {
        public int hospid { get; set; }
        /// <summary>
        /// followup_type and followup_status are free text, so allowed values are not enforced
        /// here.
        /// </summary>
        public string followup_type { get; set; }
        public DateTime? ddate { get; set; }
        public bool ma_checklist { get; set; }
        public string bp { get; set; }
        public string pulse { get; set; }
        public string temperature { get; set; }
        public string resp_rate { get; set; }
        public bool pa_tender { get; set; }
        public string vaginal_discharge { get; set; }
        public bool bleeding { get; set; }
        public bool hanging_poc { get; set; }
        public string uterine_size { get; set; }
        public bool fornix_clear { get; set; }
        public bool os_closed { get; set; }
        public string others_finding { get; set; }
        public string followup_status { get; set; }
        /// <summary>
        /// complication is separate from heavy_bleeding, infection and uterine, and
        /// complication_outcome and referred_facility are plain text with no link to those flags.
        /// </summary>
        public bool complication { get; set; }
        public bool heavy_bleeding { get; set; }
        public bool infection { get; set; }
        public bool uterine { get; set; }
        public string complication_outcome { get; set; }
        public string referred_facility { get; set; }
        /// <summary>
        /// These flags match AbortionDetails_dt name for name, so values can be copied between the
        /// two field by field.
        /// </summary>
        public bool implant { get; set; }
        public bool depo_provera { get; set; }
        public bool pills { get; set; }
        public bool condom { get; set; }
        public bool minilap { get; set; }
        public bool nsv { get; set; }
        public bool iucd { get; set; }
        public bool no_contraceptive { get; set; }
        public bool others_contraceptive { get; set; }
        public string others_contra_details { get; set; }
        public string service_provider { get; set; }
    }
}
