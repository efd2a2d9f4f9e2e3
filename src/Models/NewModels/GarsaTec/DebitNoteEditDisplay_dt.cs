namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A debit note as sp_DebitNoteEditDisplay shows it for editing: the drnote row with its
    /// Nepali date, party, contra account and fiscal year, as the debit note book shows them.
    /// </summary>
    public class DebitNoteEditDisplay_dt : DebitNoteBook_dt
    {
        public string address { get; set; }
        public string fiscalyear { get; set; }
        /// <summary>The contra account's ledger balance up to ddate plus its opening balance.</summary>
        public decimal balance { get; set; }
    }
}
