/*
 * Holds one bill row: DateTime ddate with text bs_date and billtime, inv_no, hospid and pname,
 * refid and referer, an oncall flag and a float net.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class OpdSalesByRefererTime_dt
    {
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public string billtime { get; set; }
        public string inv_no { get; set; }
        public int hospid { get; set; }
        public string pname { get; set; }
        public int refid { get; set; }
        public string referer { get; set; }
        /// <summary>
        /// oncall is a non-nullable bool, so a missing value reads as false.
        /// </summary>
        public bool oncall { get; set; }
        public float net { get; set; }

    }
}
