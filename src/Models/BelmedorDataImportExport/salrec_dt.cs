using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// One row of the salrec table, the sales line (one batch of one product on a sales invoice),
    /// as another installation exports it; POST api/SalrecData passes each row to sp_salrecinsert
    /// (one parameter per property). Value columns are nullable so that a NULL of the exported row
    /// reaches the procedure as NULL.
    /// </summary>
    public class salrec_dt : stockline_dt
    {
        public double? truerate { get; set; }
        public double? disco { get; set; }
        public int? rep_code { get; set; }
        public string salestype { get; set; }
        public DateTime? purdate { get; set; }
        public string mrnno { get; set; }
        public int? ac_code { get; set; }
        public string billon { get; set; }
        public bool? department { get; set; }
        public double? scheme { get; set; }
        public double? retqty { get; set; }
        public string ref_code { get; set; }
        public double? pc { get; set; }
        public double? net { get; set; }
        public double? c_price2 { get; set; }
        public int? tran_id { get; set; }
        public string sl_type { get; set; }
        public bool? bulk { get; set; }
        public double? mrrate { get; set; }
        public string refno { get; set; }
        public int? reserved_qty { get; set; }
        public int? reserved_free { get; set; }
        public double? vat_free { get; set; }
    }
}
