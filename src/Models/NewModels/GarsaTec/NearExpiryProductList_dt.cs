/*
 * Batch-level product row combining expiry date, nday, int qty, double selling and cost prices,
 * amount, and purchase details (mrnno, purdate, particular), tagged with a userid. amount is a
 * stored field; nothing here derives it from qty and s_price.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class NearExpiryProductList_dt
    {
        public string compname { get; set; }
        public int sn { get; set; }
        public int md_code { get; set; }
        public DateTime exp_date { get; set; }
        public int nday { get; set; }
        public string batch { get; set; }
        public int qty { get; set; }
        public double s_price { get; set; }
        public double amount { get; set; }
        public string prodname { get; set; }
        public string unit { get; set; }
        public string particular { get; set; }
        public string mrnno { get; set; }
        public DateTime purdate { get; set; }
        public int userid { get; set; }
        public double c_price { get; set; }
    }
}
