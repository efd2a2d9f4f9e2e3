/*
 * Holds double amount, commission and total, and total is stored as set, not summed here.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DatewiseDraftReceiptSum_dt
    {
        public double amount { get; set; }
        public double commission { get; set; }
        public double total { get; set; }
    }
}
