using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_StockAdjustmentSlip: one adjustment line (the adjrec columns) with the columns of
    /// its adjustment book, the user, firm and party; the line's pt_code, remarks and amount come
    /// as product_ptcode, product_remark and product_amount.
    /// </summary>
    public class StockAdjustmentSlip_dt : adjrec_dt
    {
        public string naration { get; set; }
        public double amount { get; set; }
        public string billtime { get; set; }
        public double amount1 { get; set; }
        public string amountinword { get; set; }
        public string bs_date { get; set; }
        public string username { get; set; }
        public string firmname { get; set; }
        public string particular { get; set; }
        public int product_ptcode { get; set; }
        public string product_remark { get; set; }
        public string prodname { get; set; }
        public string unit { get; set; }
        public double product_amount { get; set; }
    }
}
