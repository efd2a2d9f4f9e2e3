/*
 * Carries one flat row of text, date and count values as settable properties, with no logic or
 * validation.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class RefererDbClick_dt
    {
        /// <summary>
        /// Non-nullable, so an unset value stays DateTime.MinValue rather than null.
        /// </summary>
        public DateTime admitdate { get; set; }
        public string bs_date { get; set; }
        public string bedno { get; set; }
        public string age { get; set; }
        public string sex { get; set; }
        public int ipdno { get; set; }
        public string pname { get; set; }
        public int refid { get; set; }
        public string referer { get; set; }
        public string ward { get; set; }
        /// <summary>
        /// These counts are independent ints, and nothing here keeps them consistent with totalbed.
        /// </summary>
        public int admission { get; set; }
        public int discharge { get; set; }
        public int death { get; set; }
        public int totalbed { get; set; }
        public int reserve { get; set; }
        public int vacant { get; set; }
    }
}
