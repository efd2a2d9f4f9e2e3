/*
 * Holds two double totals, amount and commission, with no logic.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DraftReceiptBookSum_dt
    {
        public double amount { get; set; }
        public double commission { get; set; }
    }
}
