using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A line sold (or returned, with a negative qty) on an insurance bill of the period as
    /// sp_InsuraceSalesReport returns it.
    /// </summary>
    public class InsuraceSalesReport_dt
    {
        public string policyid { get; set; }
        public string claim_code { get; set; }
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public string inv_no { get; set; }
        public int hospid { get; set; }
        public string pname { get; set; }
        public string prodname { get; set; }
        public double qty { get; set; }
        public double rate { get; set; }
        public double amount { get; set; }
    }
}
