/*
 * Pairs an int user and a string username with one double amount.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class UserwiseCashReceiptSummary_dt
    {
        public int user { get; set; }
        public string username { get; set; }
        public double amount { get; set; }
    }
}
