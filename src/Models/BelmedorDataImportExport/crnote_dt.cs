using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// One row of the crnote table, the credit note (sales return) header, as another installation
    /// exports it; POST api/CrNoteBookData passes each row to sp_crnoteInsert (one parameter per
    /// property). Value columns are nullable so that a NULL of the exported row reaches the
    /// procedure as NULL.
    /// </summary>
    public class crnote_dt : salesheader_dt
    {
        public string cr_no { get; set; }
        public string name { get; set; }
        public string reg_no { get; set; }
        public int? ac_code { get; set; }
        public string vr_type { get; set; }
        public string remarks { get; set; }
        public bool? settle { get; set; }
        public double? settle_amount { get; set; }
        public string prev_no { get; set; }
        public string settle_no { get; set; }
        public bool? new_ { get; set; }
        public double? frieght { get; set; }
        public double? prev_amount { get; set; }
        public bool? invoice_reverse { get; set; }
    }
}
