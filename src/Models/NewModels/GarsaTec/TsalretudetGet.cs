using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A staged sales return line of a user session as sp_TsalretuDetGet returns it (every
    /// column of tsalretuDet): the columns a line is entered with, and the others; exp_date and
    /// disc_amt are parameters, not columns, and stay empty.
    /// </summary>
    public class TsalretudetGet : TempsalretuInsert_dt
    {
        public string particular { get; set; }
        public string pack { get; set; }
        public Nullable<DateTime> expiry { get; set; }
        public double cc { get; set; }
        public double vat { get; set; }
        public double disc { get; set; }
        public double discamt { get; set; }
        public int onminl { get; set; }
        public int lotbonus { get; set; }
        public int qty_limit { get; set; }
        public double margin { get; set; }
        public double margin2 { get; set; }
        public int wsunit { get; set; }
        public double Old_I_price { get; set; }
        public double Old_C_price { get; set; }
        public double Old_S_price { get; set; }
        public double Old_MRP { get; set; }
        public string MRP_IC_NC { get; set; }
        public string barcode { get; set; }
        public int tran_id { get; set; }
        public decimal tax_rate { get; set; }
        public double prev_i_price { get; set; }
        public double prev_s_price { get; set; }
        public double prev_mrp { get; set; }
        public bool vat_Free { get; set; }
        public string vatable_ { get; set; }
        public decimal pc_ { get; set; }
        public decimal purch_amount_ { get; set; }
        public decimal extra_ { get; set; }
        public decimal rd_ { get; set; }
        public decimal discount_ { get; set; }
        public decimal freight_ { get; set; }
        public decimal vat_adjust_ { get; set; }
        public decimal vat_free_ { get; set; }
        public decimal adjust_ { get; set; }
        public int cc_inc { get; set; }
        public double calculate_cprice { get; set; }
    }
}
