/*
 * Pairs an int pt_code with a string particular and doubles amount, commission and total.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class PartywiseDraftReceiptSummary_dt
    {
        public int pt_code { get; set; }

        public string particular { get; set; }
        public double amount { get; set; }
        public double commission { get; set; }
        public double total { get; set; }
    }
}
