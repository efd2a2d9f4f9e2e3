/*
 * Reorder row for a product: int timing and stock columns, rolevel1 and rolevel, an order
 * quantity, a float i_price and an int amt.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ReOrderLevelReport_dt
    {
        public string compname { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public int leadtime { get; set; }
        public int period { get; set; }
        public int stockday { get; set; }
        public int rolevel1 { get; set; }
        public int stock { get; set; }
        public int sales { get; set; }
        /// <summary>
        /// StockDay differs from stockday only by letter case; C# treats them as two separate
        /// properties with separate values.
        /// </summary>
        public int StockDay { get; set; }
        public int leadstock { get; set; }
        public int rolevel { get; set; }
        public int ordqty { get; set; }
        public float i_price { get; set; }
        public int amt { get; set; }
    }
}
