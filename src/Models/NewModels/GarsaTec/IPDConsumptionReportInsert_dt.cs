/*
 * Bundles two DateTime values, four boolean flags, one string and five integers into a single
 * settable object with no logic of its own.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class IPDConsumptionReportInsert_dt
    {
        public bool periodic { get; set; }
        /// <summary>
        /// If init is not set, it holds default(DateTime), which is DateTime.MinValue; the same
        /// holds for final.
        /// </summary>
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public bool ipd { get; set; }
        public int ipdno { get; set; }
        public bool opd { get; set; }
        public int hospid { get; set; }
        public bool member { get; set; }
        public string payment_mode { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }

}
