/*
 * Summary row at product, batch and price level, numbered by sn, with the same nine quantity and
 * value pairs as the export shapes. It keeps batch, exp_date and price but lacks tran_id and mrnno
 * from StockBalanaceAllWithTranIdExport_dt.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockBalanaceAllWithTranIdSummaryEach_dt
    {
        /// <summary>
        /// sn is a plain int; nothing here assigns it or checks it for uniqueness.
        /// </summary>
        public int sn { get; set; }
        public int compcode { get; set; }
        public string compname { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public string batch { get; set; }
        public DateTime exp_date { get; set; }
        public double price { get; set; }
        public int op_qty { get; set; }
        public double op_value { get; set; }
        public int pu_qty { get; set; }
        public double pu_value { get; set; }
        public int ir_qty { get; set; }
        public double ir_value { get; set; }
        public int xs_qty { get; set; }
        public double xs_value { get; set; }
        public int is_qty { get; set; }
        public double is_value { get; set; }
        public int pr_qty { get; set; }
        public double pr_value { get; set; }
        public int ad_qty { get; set; }
        public double ad_value { get; set; }
        public int ex_qty { get; set; }
        public double ex_value { get; set; }
        /// <summary>
        /// cl_qty and cl_value are stored, not computed from the other pairs in this class.
        /// </summary>
        public int cl_qty { get; set; }
        public double cl_value { get; set; }
    }
}
