using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// One row of the pretdet table, the purchase return line, as another installation exports it;
    /// POST api/PretDetData passes each row to sp_pretdetInsert (one parameter per property). Value
    /// columns are nullable so that a NULL of the exported row reaches the procedure as NULL.
    /// </summary>
    public class pretdet_dt : stockline_dt
    {
        public double? disc { get; set; }
        public double? discamt { get; set; }
        public int? user { get; set; }
        public string type { get; set; }
        public DateTime? purdate { get; set; }
        public string mrnno { get; set; }
        public int? ac_code { get; set; }
        public string ref_no { get; set; }
        public int? tran_id { get; set; }
        public int? wsunit { get; set; }
        public int? cases { get; set; }
        public int? case_free { get; set; }
        public int? loose { get; set; }
        public int? loose_free { get; set; }
        public double? scheme { get; set; }
        public bool? bulk { get; set; }
    }
}
