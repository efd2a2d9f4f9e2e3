namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A credit note as sp_CreditNoteEditDisplay shows it for editing: the creditnote row with its
    /// Nepali date, party, contra account and fiscal year.
    /// </summary>
    public class CreditNoteEditDisplay_dt : CreditNoteUpdate_dt
    {
        public string bs_date { get; set; }
        public string particular { get; set; }
        public string address { get; set; }
        public string particular2 { get; set; }
        public string fiscalyear { get; set; }
        /// <summary>The party's ledger balance up to ddate plus its opening balance.</summary>
        public decimal balance { get; set; }
    }
}
