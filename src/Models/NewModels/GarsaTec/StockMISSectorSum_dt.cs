/*
 * A single row of three double totals: sales, salretu and salretuexp. It has no net field.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockMISSectorSum_dt
    {
        public double sales { get; set; }
        public double salretu { get; set; }
        public double salretuexp { get; set; }
    }
}
