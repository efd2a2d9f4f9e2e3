using System;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_PurchaseReturnSlip: the purchase return (the purretu columns) with its party,
    /// totals and user, and one product line of it.
    /// </summary>
    public class PurchaseReturnSlip_dt : purretu_dt
    {
        public string particular { get; set; }
        public string subdept { get; set; }
        public string reg_no { get; set; }
        public string address { get; set; }
        public string telephone { get; set; }
        public double total { get; set; }
        public double net { get; set; }
        public string netinwords { get; set; }
        public string bs_date { get; set; }
        public string bs_billdate { get; set; }
        public string username { get; set; }
        public int sn { get; set; }
        public string prodname { get; set; }
        public string unit { get; set; }
        public DateTime exp_date { get; set; }
        public string batch { get; set; }
        public double qty { get; set; }
        public double free { get; set; }
        public double rate { get; set; }
        public double mrp { get; set; }
    }
}
