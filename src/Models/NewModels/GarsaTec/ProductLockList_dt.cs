/*
 * Batch row with company, product, expiry and int qty. c_price is double, but s_price and mrp are
 * float, so comparing or summing them with c_price uses double arithmetic.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ProductLockList_dt
    {
        public int compcode { get; set; }
        public string compname { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public string batch { get; set; }
        public DateTime exp_date { get; set; }
        public int qty { get; set; }
        public double c_price { get; set; }
        public float s_price { get; set; }
        public float mrp { get; set; }
    }
}
