using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The parameters of sp_DebitNoteUpdate: the drnote row found by dr_no, whose two ledger lines
    /// the procedure writes again.
    /// </summary>
    public class DebitNoteUpdate_dt
    {
        public DateTime DDATE { get; set; }
        public string FY { get; set; }
        public string vr_type { get; set; }
        public int pt_code { get; set; }
        public double amount { get; set; }
        public string vr_no { get; set; }
        public int ac_code { get; set; }
        public string naration { get; set; }
        public int user { get; set; }
        public int firm { get; set; }
        public string billtime { get; set; }
        public double paid { get; set; }
        public int comp_code { get; set; }
        public int rep_code { get; set; }
        public bool opening { get; set; }
        public string ref_no { get; set; }
        public int div_id { get; set; }
        public string dr_no { get; set; }
    }
}
