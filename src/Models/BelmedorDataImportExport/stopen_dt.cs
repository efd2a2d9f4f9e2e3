using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// One row of the stopen table, the opening stock row (one batch of one product), as another
    /// installation exports it; POST api/StopenData passes each row to sp_StopenInsert (one
    /// parameter per property). Value columns are nullable so that a NULL of the exported row
    /// reaches the procedure as NULL.
    /// </summary>
    public class stopen_dt
    {
        public int? sn { get; set; }
        public int? md_code { get; set; }
        public string batch { get; set; }
        public DateTime? exp_date { get; set; }
        public int? qty { get; set; }
        public int? committed { get; set; }
        public int? ncommitted { get; set; }
        public double? i_price { get; set; }
        public double? c_price { get; set; }
        public double? s_price { get; set; }
        public double? mrp { get; set; }
        public double? excise { get; set; }
        public bool? locked { get; set; }
        public double? onminq { get; set; }
        public double? bonus { get; set; }
        public DateTime? purdate { get; set; }
        public string mrnno { get; set; }
        public int? ac_code { get; set; }
        public int? firm { get; set; }
        public DateTime? ddate { get; set; }
        public double? ic_rate { get; set; }
        public string remarks { get; set; }
        public int? store { get; set; }
        public double? t_price { get; set; }
        public int? id { get; set; }
        public int? tran_id { get; set; }
        public string barcode { get; set; }
    }
}
