using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The parameters of sp_DraftReceiptUpdate: the drafts row found by df_no, whose ledger lines
    /// (with the commission, when there is one) the procedure writes again.
    /// </summary>
    public class DraftReceiptUpdate_dt
    {
        public string fy { get; set; }
        public DateTime ddate { get; set; }
        public int pt_code { get; set; }
        public string naration { get; set; }
        public decimal amount { get; set; }
        public int bank_code { get; set; }
        public decimal commission { get; set; }
        public string vr_no { get; set; }
        public int user { get; set; }
        public int firm { get; set; }
        public string vr_type { get; set; }
        public string billtime { get; set; }
        public string docno { get; set; }
        public decimal paid { get; set; }
        public int comp_code { get; set; }
        public int rep_code { get; set; }
        public int div_id { get; set; }
        public string df_no { get; set; }
    }
}
