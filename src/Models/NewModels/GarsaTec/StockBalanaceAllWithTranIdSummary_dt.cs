/*
 * Company-level summary row: sn, compcode and compname, followed by the same nine int quantity and
 * double value pairs as StockBalanaceAllWithTranIdSummaryEach_dt, without product, batch or price
 * columns.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockBalanaceAllWithTranIdSummary_dt
    {
        public int sn { get; set; }
        public int compcode { get; set; }
        public string compname { get; set; }
        /// <summary>
        /// Quantity columns are int, so each is bounded by Int32.MaxValue; the value columns are
        /// double.
        /// </summary>
        public int op_qty { get; set; }
        public double op_value { get; set; }
        public int pu_qty { get; set; }
        public double pu_value { get; set; }
        public int ir_qty { get; set; }
        public double ir_value { get; set; }
        public int xs_qty { get; set; }
        public double xs_value { get; set; }
        public int is_qty { get; set; }
        public double is_value { get; set; }
        public int pr_qty { get; set; }
        public double pr_value { get; set; }
        public int ad_qty { get; set; }
        public double ad_value { get; set; }
        public int ex_qty { get; set; }
        public double ex_value { get; set; }
        public int cl_qty { get; set; }
        public double cl_value { get; set; }
    }
}
