/*
 * Holds one invoice row of a profit and loss summary as settable properties, with every money
 * figure stored as double.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class InvoicewiseProfitLossSummary_dt
    {
        public string bs_date { get; set; }
        public DateTime ddate { get; set; }
        public string inv_no { get; set; }
        public string particular { get; set; }
        public double amount { get; set; }
        public double discount { get; set; }
        public double vat { get; set; }
        public double net { get; set; }
        public double cost { get; set; }
        /// <summary>
        /// diff, onsales and oncost are stored as assigned; nothing here derives them from net or
        /// cost.
        /// </summary>
        public double diff { get; set; }
        public double onsales { get; set; }
        public double oncost { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
