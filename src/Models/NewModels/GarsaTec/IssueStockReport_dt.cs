using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A line issued to a department (or returned from it, with a negative qty) in the period
    /// as sp_IssueStockReport returns it.
    /// </summary>
    public class IssueStockReport_dt
    {
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public string inv_no { get; set; }
        public int pt_code { get; set; }
        public string Department { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public double qty { get; set; }
        public double rate { get; set; }
        public double amount { get; set; }
    }
}
