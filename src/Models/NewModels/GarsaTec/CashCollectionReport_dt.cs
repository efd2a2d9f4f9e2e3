namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// One active firm in sp_CashCollectionReport: its cash sales, cash receipts, drafts and cash
    /// sales returns over the period.
    /// </summary>
    public class CashCollectionReport_dt
    {
        public int firm { get; set; }
        public decimal sales { get; set; }
        public decimal receipt { get; set; }
        public decimal drafts { get; set; }
        public decimal ret { get; set; }
    }
}
