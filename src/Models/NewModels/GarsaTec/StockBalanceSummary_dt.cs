/*
 * Stock row with store, product code and batch, int nqty, a float rate, double nvalue, cost_price
 * and cost_amount, age, purchase details and vat, plus user, login and session ids. Its columns
 * match CurrentSPriceGet_dt, except that rate is double there and compname takes the place of
 * those ids.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockBalanceSummary_dt
    {
        public int store { get; set; }
        public int md_code { get; set; }
        public string batch { get; set; }
        public double mrp { get; set; }
        public DateTime exp_date { get; set; }
        public int nqty { get; set; }
        public float rate { get; set; }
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
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
