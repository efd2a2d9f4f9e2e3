/*
 * One flat data class with no behaviour, holding medication flags, procedure notes, post-procedure
 * vital signs and complication details for one hospid. Vital signs such as post_bp and post_pulse
 * are strings, so their number format is whatever the caller writes.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.ManualVaccumAspirationCard
{
    public class MVAbortion_dt
    {
        public int hospid { get; set; }
        public bool ibuprofen { get; set; }
        public bool diazepam { get; set; }
        public bool antibiotic { get; set; }
        public bool para_cervical_block { get; set; }
        public string cannulas_size { get; set; }
        public string blood_loss { get; set; }
        public string villi_seen { get; set; }
        public bool sac_seen { get; set; }
        public bool fetal_parts { get; set; }
        public string post_bp { get; set; }
        public string post_pulse { get; set; }
        public string post_temperature { get; set; }
        public string post_resp_rate { get; set; }
        public bool abdomen_tender { get; set; }
        public bool abdomen_guarding { get; set; }
        public string vaginal_bleeding { get; set; }
        /// <summary>
        /// complication is a separate flag from heavy_bleeding, infection and uterine, and nothing
        /// here keeps them consistent with one another.
        /// </summary>
        public bool complication { get; set; }
        public bool heavy_bleeding { get; set; }
        public bool infection { get; set; }
        public bool uterine { get; set; }
        public string complication_outcome { get; set; }
        public string referred_facility { get; set; }
    }

}
