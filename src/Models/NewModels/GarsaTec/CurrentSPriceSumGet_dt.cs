/*
 * Holds one total: an int quantity and a double amount, with no logic.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CurrentSPriceSumGet_dt
    {
        public int qty { get; set; }
        public double namount { get; set; }
    }
}
