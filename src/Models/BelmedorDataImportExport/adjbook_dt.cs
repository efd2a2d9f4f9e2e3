using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// One row of the adjbook table, the stock adjustment book (the header of an adjustment
    /// voucher), as another installation exports it; POST api/AdjBookData passes each row to
    /// sp_adjbookInsert (one parameter per property). Value columns are nullable so that a NULL of
    /// the exported row reaches the procedure as NULL.
    /// </summary>
    public class adjbook_dt
    {
        public DateTime? ddate { get; set; }
        public string fy { get; set; }
        public string inv_no { get; set; }
        public string naration { get; set; }
        public double? amount { get; set; }
        public int? user { get; set; }
        public int? firm { get; set; }
        public string remarks { get; set; }
        public string billtime { get; set; }
        public double? amount1 { get; set; }
        public int? pt_code { get; set; }
    }
}
