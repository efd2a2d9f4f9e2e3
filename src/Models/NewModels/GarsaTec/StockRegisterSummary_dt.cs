/*
 * One movement line of a stock register. It has billtime, sn, store, ddate with a string bsdate,
 * inv_no, batch, naration, ttype and particular, then double q_in, q_out, bal, free, rate and mrp
 * and an exp_date. bal is stored as given, and an unset exp_date reads DateTime.MinValue.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockRegisterSummary_dt
    {
        public string billtime { get; set; }
        public int sn { get; set; }
        public int store { get; set; }
        public DateTime ddate { get; set; }
        public string bsdate { get; set; }
        public string inv_no { get; set; }
        public string batch { get; set; }
        public string naration { get; set; }
        public string ttype { get; set; }
        public string particular { get; set; }
        public double q_in { get; set; }
        public double q_out { get; set; }
        public double bal { get; set; }
        public double free { get; set; }
        public double rate { get; set; }
        public DateTime exp_date { get; set; }
        public double mrp { get; set; }

    }
}
