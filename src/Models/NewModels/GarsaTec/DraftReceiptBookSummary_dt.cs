namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// One draft receipt of the draft receipt book (sp_DraftReceiptBookSummary, read from
    /// tDraftsBook): the drafts row with its party, Nepali date, bank and the user's name.
    /// </summary>
    public class DraftReceiptBookSummary_dt : DraftReceiptUpdate_dt
    {
        public int sn { get; set; }
        public int age { get; set; }
        public string particular { get; set; }
        public string bs_date { get; set; }
        public string bank { get; set; }
        public string username { get; set; }
    }
}
