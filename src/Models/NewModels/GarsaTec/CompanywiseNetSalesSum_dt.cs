/*
 * One row of totals for sales, returns and expiry returns, with netsales. The sales and return
 * parts are double, while the expiry-return parts and netsales are float.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CompanywiseNetSalesSum_dt
    {
        public double salamount { get; set; }
        public double saldiscount { get; set; }
        public double totalsales { get; set; }
        public double retamount { get; set; }
        public double retdiscount { get; set; }
        public double totalreturn { get; set; }
        public float retexpamount { get; set; }
        public float retexpdiscount { get; set; }
        public float totalexpreturn { get; set; }
        public float netsales { get; set; }
    }
}
