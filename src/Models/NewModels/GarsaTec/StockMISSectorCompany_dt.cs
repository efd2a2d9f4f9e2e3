/*
 * One row keyed by code and particular text. Its sales, salretu, salretuexp and net are double,
 * not float.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockMISSectorCompany_dt
    {
        public int code { get; set; }
        public string particular { get; set; }
        public double sales { get; set; }
        public double salretu { get; set; }
        public double salretuexp { get; set; }
        public double net { get; set; }
    }
}
