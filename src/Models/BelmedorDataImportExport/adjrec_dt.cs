using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// One row of the adjrec table, the stock adjustment line (one batch of one product on an
    /// adjustment voucher), as another installation exports it; POST api/AdjrecData passes each row
    /// to sp_adjrecInsert (one parameter per property). Value columns are nullable so that a NULL
    /// of the exported row reaches the procedure as NULL.
    /// </summary>
    public class adjrec_dt : stockline_dt
    {
        public string type { get; set; }
        public double? truerate { get; set; }
        public double? disco { get; set; }
        public int? user { get; set; }
        public string remarks { get; set; }
        public DateTime? purdate { get; set; }
        public string mrnno { get; set; }
        public int? ac_code { get; set; }
        public int? edited { get; set; }
        public double? barqty { get; set; }
        public int? tran_id { get; set; }
        public bool? stocktransfer { get; set; }
    }
}
