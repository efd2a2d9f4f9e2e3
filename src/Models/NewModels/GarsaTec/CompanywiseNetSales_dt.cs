/*
 * One row per compcode and compname with sales and return amounts, discounts and totals,
 * expiry-return figures and netsales. It uses the same double and float split as the summed totals
 * row. Nothing is computed here.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CompanywiseNetSales_dt
    {
        public int compcode { get; set; }
        public string compname { get; set; }
        public double salamount { get; set; }
        public double saldisc { get; set; }
        public double totalsales { get; set; }
        public double retamount { get; set; }
        public double retdisc { get; set; }
        public double totalreturn { get; set; }
        public float retexpamount { get; set; }
        public float retexpdisc { get; set; }
        public float totalexpreturn { get; set; }
        public float netsales { get; set; }
    }
}
