namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// One draft receipt of a party-wise detail, with its bank commission and the net after it.
    /// </summary>
    public class PartywiseDraftReceiptDetailSummary_dt : PartywiseCashReceiptDetails_dt
    {
        public double commission { get; set; }
        public double net { get; set; }
    }
}
