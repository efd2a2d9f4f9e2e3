/*
 * A single data class for a post-abortion care record with hospid and free-text history, diagnosis
 * and treatment. discharge_date and followup_date are non-nullable, so when unset they read
 * DateTime.MinValue rather than null, and nothing here checks their order.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.PostAbortionCareClientCard
{
    public class PACDetails_dt
    {
        public int hospid { get; set; }
        public string medical_surgical_history { get; set; }
        public string medication_allergy { get; set; }
        public string complaint { get; set; }
        public string diagnosis { get; set; }
        public string treatment { get; set; }
        public string pain_management { get; set; }
        public string misoprostol { get; set; }
        public DateTime discharge_date { get; set; }
        public string discharge_instruction { get; set; }
        public DateTime followup_date { get; set; }
    }
}
