namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// One receipt or note of a party-wise detail (cash receipts, credit notes, debit notes): its
    /// date, number (inv_no) and narration; particular names the party where the procedure gives it.
    /// </summary>
    public class PartywiseCashReceiptDetails_dt : DatewiseCashReceiptSummary_dt
    {
        public string particular { get; set; }
        public string inv_no { get; set; }
        public string naration { get; set; }
    }
}
