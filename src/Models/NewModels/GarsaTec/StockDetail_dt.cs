/*
 * One product row of a stock detail listing. It holds identifiers, barcode, category and compname,
 * c_price and s_price, and int quantities for stopen, purch, sales, ret and closing. It also has
 * double prices and amounts for purchases, sales and returns. Every value is stored as supplied,
 * with no derivation.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockDetail_dt
    {
        public int md_code { get; set; }
        public string ref_code { get; set; }
        public string barcode { get; set; }
        public string prodname { get; set; }
        public string category { get; set; }
        public string compname { get; set; }
        public double c_price { get; set; }
        public double s_price { get; set; }
        public int stopen { get; set; }
        public int purch { get; set; }
        public int sales { get; set; }
        public int ret { get; set; }
        public double purch_price { get; set; }
        public double sales_price { get; set; }
        public double ret_price { get; set; }
        public double sales_amt { get; set; }
        public double purch_amt { get; set; }
        public double ret_amt { get; set; }
        public int closing { get; set; }
    }
}
