using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Free quantity and value for each product in each month.
    /// </summary>
    public class FreeGoodsMonthlySalesList_dt
    {
        public DateTime ddate { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public int free_qty { get; set; }
        public double free_value { get; set; }
    }
}
