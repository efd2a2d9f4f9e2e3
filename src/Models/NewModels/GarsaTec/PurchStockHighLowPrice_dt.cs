using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_PurchStockHighLowPrice: a purchase line whose sale price differs from the lowest
    /// or highest sale price of the product in stock.
    /// </summary>
    public class PurchStockHighLowPrice_dt
    {
        public DateTime ddate { get; set; }
        public string inv_no { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public double qty { get; set; }
        public double free { get; set; }
        public double s_price { get; set; }
        public double min_s_price { get; set; }
        public double max_s_price { get; set; }
    }
}
