/*
 * Product row with company, code, name, unit, and double cost and selling prices, but no quantity
 * field.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class NoStockListSelect_dt
    {
        public string compname { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public string unit { get; set; }
        public double c_price { get; set; }
        public double s_price { get; set; }
    }
}
