namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A draft receipt as sp_DraftReceiptEditDisplay shows it for editing: the drafts row with its
    /// Nepali date, party, bank and fiscal year.
    /// </summary>
    public class DraftReceiptEditDisplay_dt : DraftReceiptUpdate_dt
    {
        public string bs_date { get; set; }
        public string particular { get; set; }
        public string address { get; set; }
        public string bank { get; set; }
        public string fiscalyear { get; set; }
        /// <summary>The party's ledger balance up to ddate plus its opening balance.</summary>
        public decimal balance { get; set; }
    }
}
