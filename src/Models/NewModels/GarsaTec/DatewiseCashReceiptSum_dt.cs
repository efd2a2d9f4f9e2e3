/*
 * Holds a single double amount, with no other fields or logic.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DatewiseCashReceiptSum_dt
    {
        public double amount { get; set; }
    }
}
