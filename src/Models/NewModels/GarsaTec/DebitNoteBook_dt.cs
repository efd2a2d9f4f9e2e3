namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// One row of sp_DebitNoteBook: the drnote row with its party (particular), contra account
    /// (particular2), Nepali date and the user's name.
    /// </summary>
    public class DebitNoteBook_dt : DebitNoteUpdate_dt
    {
        public int compcode { get; set; }
        public string particular { get; set; }
        public string particular2 { get; set; }
        public string bs_date { get; set; }
        public string username { get; set; }
    }
}
