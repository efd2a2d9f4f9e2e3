using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_purcdetAll: one purchase line with its product and value (qty * i_price).
    /// </summary>
    public class PurcdetAll_dt
    {
        public string bs_date { get; set; }
        public string inv_no { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public string batch { get; set; }
        public DateTime exp_date { get; set; }
        public double qty { get; set; }
        public double free { get; set; }
        public double i_price { get; set; }
        public double amount { get; set; }
    }
}
