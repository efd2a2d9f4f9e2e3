/*
 * Holds an int sm_code, a salesman string and four doubles, and totalcash is stored as set, not
 * computed from the other three.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SalesmanCashReport_dt
    {
        public int sm_code { get; set; }
        public string salesman { get; set; }
        public double cash_sales { get; set; }
        public double cash_sales_return { get; set; }
        public double receipt { get; set; }
        public double totalcash { get; set; }
    }
}
