using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// One row of the purretu table, the purchase return header, as another installation exports
    /// it; POST api/PurretuData passes each row to sp_purretuInsert (one parameter per property).
    /// Value columns are nullable so that a NULL of the exported row reaches the procedure as NULL.
    /// </summary>
    public class purretu_dt : purchheader_dt
    {
        public int? comp_code { get; set; }
        public bool? bulk_post { get; set; }
        public int? bulk_code { get; set; }
        public int? ac_code { get; set; }
        public string rebate_naration { get; set; }
        public int? cancel_id { get; set; }
        public DateTime? cancel_date { get; set; }
        public string transpoter { get; set; }
        public string cnno { get; set; }
        public int? noofcase { get; set; }
        public DateTime? cndate { get; set; }
        public string freight_cap { get; set; }
        public bool? new_ { get; set; }
    }
}
