/*
 * Two totals: an int total_qty and a double total_value.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockBalanceSum_dt
    {
        public int total_qty { get; set; }
        public double total_value { get; set; }
    }
}
