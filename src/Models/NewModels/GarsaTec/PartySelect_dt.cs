namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_ac_code_viewSelectbyreg_no: a party of ac_code_view with its registration number
    /// (the PAN where one is set, else reg_no).
    /// </summary>
    public class PartySelect_dt
    {
        public string reg_number { get; set; }
        public int ac_code { get; set; }
        public string particular { get; set; }
        public string reg_no { get; set; }
        public string pan { get; set; }
        public int sb_code { get; set; }
        public bool debtor { get; set; }
        public string billmode { get; set; }
        public int firm { get; set; }
    }
}
