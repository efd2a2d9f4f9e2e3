/*
 * Pairs an int pt_code with a string particular and a double amount.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class PartwiseCashReceiptSummary_dt
    {
        public int pt_code { get; set; }

        public string particular { get; set; }
        public double amount { get; set; }
    }
}
