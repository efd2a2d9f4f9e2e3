/*
 * Product code, name and a double quantity, so fractional quantities fit.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class MaximumSalesReport_dt
    {
        public int md_code { get; set; }
        public string particular { get; set; }
        public double quantity { get; set; }
    }
}
