using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// One row of the salretu table, the sales return line, as another installation exports it;
    /// POST api/SalretuData passes each row to sp_salretuInsert (one parameter per property). Value
    /// columns are nullable so that a NULL of the exported row reaches the procedure as NULL.
    /// </summary>
    public class salretu_dt : stockline_dt
    {
        public double? disc { get; set; }
        public int? rep_code { get; set; }
        public string salestype { get; set; }
        public double? scheme { get; set; }
        public string ref_no { get; set; }
        public double? sales_rate { get; set; }
        public double? c_price2 { get; set; }
        public double? barqty { get; set; }
        public int? wsunit { get; set; }
        public int? bulk { get; set; }
        public int? case_qty { get; set; }
        public int? case_free { get; set; }
        public int? loose_qty { get; set; }
        public int? loose_free { get; set; }
        public double? mrrate { get; set; }
        public double? true_rate { get; set; }
    }
}
