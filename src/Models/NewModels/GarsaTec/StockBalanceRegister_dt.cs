/*
 * One row per product in a stock balance register. Each movement column (opening, purch, salretu,
 * xces, sales, pret, adj, expbrk, closing) pairs an int quantity with a double amount named with
 * an _amt suffix. Quantities are whole numbers only. closing is stored as supplied rather than
 * derived from the other columns.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockBalanceRegister_dt
    {
        public int compcode { get; set; }
        public string compname { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public string unit { get; set; }
        public int opening { get; set; }
        public double open_amt { get; set; }
        public int purch { get; set; }
        public double purch_amt { get; set; }
        public int salretu { get; set; }
        public double salretu_amt { get; set; }
        public int xces { get; set; }
        public double xces_amt { get; set; }
        public int sales { get; set; }
        public double sales_amt { get; set; }
        public int pret { get; set; }
        public double pret_amt { get; set; }
        public int adj { get; set; }
        public double adj_amt { get; set; }
        public int expbrk { get; set; }
        public double expbrk_amt { get; set; }
        public int closing { get; set; }
        public double closing_amt { get; set; }
    }
}
