/*
 * Pairs an int user and a string username with doubles amount, commission and total, and total is
 * not derived here.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class UserwiseDraftReceiptSummary_dt
    {
        public int user { get; set; }
        public string username { get; set; }
        public double amount { get; set; }
        public double commission { get; set; }
        public double total { get; set; }
    }
}
