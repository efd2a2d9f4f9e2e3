/*
 * Pairs a DateTime ddate and a string bs_date with one double amount per row.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DatewiseCashReceiptSummary_dt
    {
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public double amount { get; set; }
    }
}
