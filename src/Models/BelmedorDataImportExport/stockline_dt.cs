using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// The columns that the stock line tables purcdet, pretdet, salrec, salretu and adjrec (one
    /// batch of one product on a purchase, purchase return, sale, sales return or adjustment) have
    /// in common; each line type adds its own.
    /// </summary>
    public class stockline_dt
    {
        public int? sn { get; set; }
        public DateTime? ddate { get; set; }
        public int? firm { get; set; }
        public int? md_code { get; set; }
        public string fy { get; set; }
        public string inv_no { get; set; }
        public int? pt_code { get; set; }
        public double? free { get; set; }
        public string batch { get; set; }
        public DateTime? exp_date { get; set; }
        public double? qty { get; set; }
        public double? rate { get; set; }
        public double? i_price { get; set; }
        public double? c_price { get; set; }
        public double? s_price { get; set; }
        public double? excise { get; set; }
        public double? mrp { get; set; }
        public double? vat { get; set; }
        public double? cc { get; set; }
        public int? onminq { get; set; }
        public int? bonus { get; set; }
        public int? store { get; set; }
        public string barcode { get; set; }
        public double? t_price { get; set; }
    }
}
