/*
 * Batch row with three serials (sn, comp_sn, md_sn), company and product codes, unit, batch and
 * expiry, float c_price and mrp, purchase details, int qty, totalqty and totalfree, a double
 * amount, and the wsunit, cases and loose counts.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockBalance_dt
    {
        public int sn { get; set; }
        public int comp_sn { get; set; }
        public int compcode { get; set; }
        public int md_sn { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public int code { get; set; }
        public string unit { get; set; }
        public string batch { get; set; }
        public DateTime exp_date { get; set; }
        public float c_price { get; set; }
        public float mrp { get; set; }
        public string mrnno { get; set; }
        public int ac_code { get; set; }
        public DateTime purdate { get; set; }
        public int qty { get; set; }
        public int totalqty { get; set; }
        public int totalfree { get; set; }
        public double amount { get; set; }
        public int wsunit { get; set; }
        /// <summary>
        /// cases and loose are stored ints; nothing here derives them from qty and wsunit.
        /// </summary>
        public int cases { get; set; }
        public int loose { get; set; }
    }
}
