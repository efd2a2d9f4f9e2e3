namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// One sector (area) of an area-wise summary of cash receipts, credit notes, debit notes or
    /// draft receipts, with the same totals as the summary's sum row.
    /// </summary>
    public class AreawiseCashReceiptSummary_dt : AreawiseCashReceiptSum_dt
    {
        public int sect_code { get; set; }
        public string sector { get; set; }
    }
}
