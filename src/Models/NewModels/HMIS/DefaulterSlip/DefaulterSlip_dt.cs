/*
 * Two plain data classes with auto-properties and no behaviour. DefaulterSlip_dt holds a full
 * slip. DefaulterUpdateSlip_dt holds only hospid plus the five investigator-side fields, with the
 * same names and types as in the full class.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.DefaulterSlip
{
    public class DefaulterSlip_dt
    {
        public int hospid { get; set; }
        /// <summary>
        /// Non-nullable DateTime. If never set it stays DateTime.MinValue rather than null, so a
        /// missing date reads as that value.
        /// </summary>
        public DateTime ddate { get; set; }
        public string householder { get; set; }
        public string service_details { get; set; }
        public DateTime service_date { get; set; }
        public string monitor { get; set; }
        public string monitor_post { get; set; }
        public string investigator { get; set; }
        public string investigator_post { get; set; }
        public DateTime contacted_date { get; set; }
        public string reasons { get; set; }
        public DateTime investigator_date { get; set; }
    }
    public class DefaulterUpdateSlip_dt
    {
        public int hospid { get; set; }
        public string investigator { get; set; }
        public string investigator_post { get; set; }
        public DateTime contacted_date { get; set; }
        public string reasons { get; set; }
        public DateTime investigator_date { get; set; }
    }
}
