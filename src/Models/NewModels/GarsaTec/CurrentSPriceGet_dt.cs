/*
 * Row shape for stock held per store, product and batch, with int nqty, double prices and amounts,
 * expiry and purchase dates, an int age, and text fields such as pack, mrnno, vat and compname.
 * Every member is a settable auto-property with no logic, so each value is whatever the code
 * filling the object assigned.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CurrentSPriceGet_dt
    {
        public int store { get; set; }
        public int md_code { get; set; }
        public string batch { get; set; }
        public double mrp { get; set; }
        public DateTime exp_date { get; set; }
        public int nqty { get; set; }
        public double rate { get; set; }
        public string prodname { get; set; }
        public string pack { get; set; }
        public double nvalue { get; set; }
        public double cost_price { get; set; }
        public double cost_amount { get; set; }
        public int age { get; set; }
        public DateTime purdate { get; set; }
        public string mrnno { get; set; }
        public int ac_code { get; set; }
        public string vat { get; set; }
        public string compname { get; set; }
    }
}
