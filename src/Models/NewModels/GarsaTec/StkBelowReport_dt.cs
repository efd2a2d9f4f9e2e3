/*
 * Product row with company and group identifiers; int sales, rolevel, qty, deficit, safety_stock,
 * leadtime and store_qty; and double i_price, bonus, vatamt and disc.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StkBelowReport_dt
    {
        public int sn { get; set; }
        public int userid { get; set; }
        public int firm { get; set; }
        public int compcode { get; set; }
        public int md_code { get; set; }
        public string unit { get; set; }
        public string prodname { get; set; }
        public int gprid { get; set; }
        public string groupname { get; set; }
        public int sales { get; set; }
        public int rolevel { get; set; }
        public int qty { get; set; }
        /// <summary>
        /// deficit is a stored value; nothing in this class derives it from rolevel and qty.
        /// </summary>
        public int deficit { get; set; }
        public string particular { get; set; }
        public string compname { get; set; }
        public double i_price { get; set; }
        public double bonus { get; set; }
        public double vatamt { get; set; }
        public int safety_stock { get; set; }
        public int leadtime { get; set; }
        public double disc { get; set; }
        public int store_qty { get; set; }
    }
}
