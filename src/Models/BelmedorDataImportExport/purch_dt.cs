using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// One row of the purch table, the purchase invoice header, as another installation exports it;
    /// POST api/PurchData passes each row to sp_PurchInsert (one parameter per property). Value
    /// columns are nullable so that a NULL of the exported row reaches the procedure as NULL.
    /// </summary>
    public class purch_dt : purchheader_dt
    {
        public double? xchange { get; set; }
        public bool? taged { get; set; }
        public bool? nctrade { get; set; }
        public bool? ncbill { get; set; }
        public bool? discccon { get; set; }
        public bool? discon { get; set; }
        public string tran_type { get; set; }
        public double? extra_discount { get; set; }
        public double? freight_amt { get; set; }
        public int? account_code { get; set; }
        public bool? ccfreeexclude { get; set; }
        public bool? vat_on_free { get; set; }
        public double? tds { get; set; }
        public double? tds_vat { get; set; }
        public bool? purch_import { get; set; }
    }
}
