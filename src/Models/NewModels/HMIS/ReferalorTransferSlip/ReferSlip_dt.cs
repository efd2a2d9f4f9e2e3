/*
 * Two data classes for referral slips, each with hospid, dates and no behaviour. ReferSlip_dt
 * holds a full slip with vitals, test and lab fields, the referral reason and the referer's
 * designation. ReferReturnSlip_dt is a shorter record with referred_by, a contact date, a service
 * detail and a personnel name.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.ReferalorTransferSlip
{
    public class ReferSlip_dt
    {
        public int hospid { get; set; }
        public DateTime ddate { get; set; }

        public string service_detail { get; set; }

        public DateTime contact_date { get; set; }

        /// <summary>
        /// Vital signs and measurements, including weight_kg and height, are strings, so they are
        /// stored unparsed.
        /// </summary>
        public string bp { get; set; }

        public string pulse { get; set; }

        public string temp { get; set; }

        public string resp { get; set; }

        public string weight_kg { get; set; }

        public string height { get; set; }

        public string muac { get; set; }

        public string edema { get; set; }

        public string treatment_process { get; set; }

        public string medicine { get; set; }

        public string others_test { get; set; }

        public string refer_reason { get; set; }

        public string remarks { get; set; }

        public string tb_type { get; set; }

        public string reg_classification { get; set; }

        /// <summary>
        /// sample_date, like ddate and contact_date, is non-nullable DateTime, so a slip with no
        /// sample still carries DateTime.MinValue.
        /// </summary>
        public DateTime sample_date { get; set; }

        public string labno { get; set; }

        public string result { get; set; }

        public string others_result { get; set; }

        public string referred_org { get; set; }

        public string referer { get; set; }

        public string designation { get; set; }
    }

    /// <summary>
    /// Every date here is non-nullable and reads DateTime.MinValue when not set.
    /// </summary>
    public class ReferReturnSlip_dt
    {
        public int hospid { get; set; }
        public DateTime ddate { get; set; }
        public string referred_by { get; set; }
        public DateTime contact_date { get; set; }
        public string service_detail { get; set; }
        public string personnel_name { get; set; }
        public string designation { get; set; }
    }
}
