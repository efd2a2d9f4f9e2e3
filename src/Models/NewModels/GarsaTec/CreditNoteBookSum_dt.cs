namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Grand totals of the credit note book (sp_CreditNoteBookSum).
    /// </summary>
    public class CreditNoteBookSum_dt
    {
        public double amount { get; set; }
        public double discount { get; set; }
        public double vat { get; set; }
        public double net { get; set; }
        public double copay { get; set; }
        public double cc_charge { get; set; }
        public double cc_free { get; set; }
    }
}
