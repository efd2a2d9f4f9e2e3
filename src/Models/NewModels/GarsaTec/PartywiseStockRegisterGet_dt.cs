/*
 * Register line for stock movements: a dated invoice with batch and expiry, four int quantity
 * columns (in_qty, free_qty, out_qty, out_free), and double rate, disc and mrp. bs_date is a
 * string held beside the DateTime ddate.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class PartywiseStockRegisterGet_dt
    {
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public string inv_no { get; set; }
        public string batch { get; set; }
        public DateTime exp_date { get; set; }
        public int in_qty { get; set; }
        public int free_qty { get; set; }
        public int out_qty { get; set; }
        public int out_free { get; set; }
        public double rate { get; set; }
        public double disc { get; set; }
        public double mrp { get; set; }
    }
}
