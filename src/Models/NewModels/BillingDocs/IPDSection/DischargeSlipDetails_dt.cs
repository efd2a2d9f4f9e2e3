/*
 * Collects thirty-five properties into one flat mutable object: three DateTime dates alongside
 * three string date fields, times and text as strings, one int ipdno, and eight float amounts.
 * Nothing here derives balance, due or paid from the other amounts, so their consistency rests
 * entirely on whoever assigns them.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DischargeSlipDetails_dt
    {
        public string bs_date { get; set; }
        public DateTime ddate { get; set; }
        public string inv_no { get; set; }
        public string naration { get; set; }
        /// <summary>
        /// float is single precision with about seven significant digits, so large values round
        /// (16777217 stored here reads back as 16777216) and a value such as 0.1 is not held
        /// exactly.
        /// </summary>
        public float debit { get; set; }
        public float credit { get; set; }
        public string billtime { get; set; }
        public string regno { get; set; }
        public string firmname { get; set; }
        public string dischargeno { get; set; }
        public DateTime discharged_date { get; set; }
        public int ipdno { get; set; }
        public string discharge_type { get; set; }
        public string p_type { get; set; }
        public string discharged_time { get; set; }
        public float amount { get; set; }
        public float deposit { get; set; }
        public float balance { get; set; }
        public float tender { get; set; }
        public float paid { get; set; }
        public float due { get; set; }
        /// <summary>
        /// Kept as an independent string; nothing in this class ties it to amount, so the two can
        /// disagree.
        /// </summary>
        public string amount_in_words { get; set; }
        public string pname { get; set; }
        public string address { get; set; }
        public string bedno { get; set; }
        public string age { get; set; }
        public string telephone { get; set; }
        public string discharged_bs_date { get; set; }
        public DateTime ad_admit_date { get; set; }
        public string bs_admit_date { get; set; }
        public string referer { get; set; }
        public string username { get; set; }
        public string acparticular { get; set; }
        public string sex { get; set; }
        public string admit_time { get; set; }
    }
}
