/*
 * Holds one row: a DateTime ddate, a string bs_date and doubles amount, commission and total, none
 * derived from the others.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DatewiseDraftReceiptSummary_dt
    {
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public double amount { get; set; }
        public double commission { get; set; }
        public double total { get; set; }
    }
}
