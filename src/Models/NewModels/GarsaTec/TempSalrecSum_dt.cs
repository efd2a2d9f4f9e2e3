/*
 * A single totals row of doubles: qty, amount, taxable, vat, free_qty and free_vat.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class TempSalrecSum_dt
    {
        public double qty { get; set; }
        public double amount { get; set; }
        public double taxable { get; set; }
        public double vat { get; set; }
        public double free_qty { get; set; }
        public double free_vat { get; set; }
    }
}
