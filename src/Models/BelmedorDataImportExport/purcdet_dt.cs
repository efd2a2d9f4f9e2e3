using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// One row of the purcdet table, the purchase line (one batch of one product on a purchase
    /// invoice), as another installation exports it; POST api/PurcdetData passes each row to
    /// sp_purcdetInsert (one parameter per property). Value columns are nullable so that a NULL of
    /// the exported row reaches the procedure as NULL.
    /// </summary>
    public class purcdet_dt : stockline_dt
    {
        public double? disc { get; set; }
        public double? discamt { get; set; }
        public int? user { get; set; }
        public double? xchange { get; set; }
        public int? wsunit { get; set; }
        public double? ic_price { get; set; }
        public double? free_amout { get; set; }
        public double? percentage { get; set; }
        public double? invoice_price { get; set; }
        public double? new_cc { get; set; }
        public double? discpercentage { get; set; }
        public double? cost_price { get; set; }
        public double? cc1 { get; set; }
        public double? pc { get; set; }
        public double? net { get; set; }
        public double? c_price1 { get; set; }
        public string mrp_ic_nc { get; set; }
        public double? barqty { get; set; }
        public double? scheme { get; set; }
        public bool? bulk { get; set; }
        public double? true_c_price { get; set; }
        public double? prev_i_price { get; set; }
        public double? prev_s_price { get; set; }
        public double? prev_mrp { get; set; }
        public double? prev_free { get; set; }
        public double? prev_disc { get; set; }
        public string prev_inv_no { get; set; }
        public int? order_qty { get; set; }
        public double? e_price { get; set; }
        public string vatable_ { get; set; }
        public double? pc_ { get; set; }
        public double? purch_amount_ { get; set; }
        public double? extra_ { get; set; }
        public double? rd_ { get; set; }
        public double? discount_ { get; set; }
        public double? freight_ { get; set; }
        public double? vat_adjust_ { get; set; }
        public double? vat_free_ { get; set; }
        public double? adjust_ { get; set; }
        public double? calculate_cprice { get; set; }
        public int? cc_inc { get; set; }
        public double? calculate_price_correct { get; set; }
    }
}
