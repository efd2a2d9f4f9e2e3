/*
 * Holds one line's values as plain auto-properties. TempsalretuInsertBoth_dt,
 * TempsalretuInsertInvoice_dt and TsalretudetGet derive from it, so a member changed here changes
 * what all three carry.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A sales return line of a user session as sp_TsalretuDetInsert and sp_TsalretuDetUpdate
    /// take it (one property per parameter).
    /// </summary>
    public class TempsalretuInsert_dt
    {
        public int sn { get; set; }
        public int userid { get; set; }
        public int md_code { get; set; }
        public string batch { get; set; }
        /// <summary>
        /// Nullable, so a line with no expiry sends null. TsalretudetGet reads the stored date into
        /// its own expiry member and leaves this one empty.
        /// </summary>
        public Nullable<DateTime> exp_date { get; set; }
        public double qty { get; set; }
        public double free { get; set; }
        public double i_price { get; set; }
        public double c_price { get; set; }
        public double s_price { get; set; }
        public double rate { get; set; }
        public double mrp { get; set; }
        public double excise { get; set; }
        public double ic_price { get; set; }
        public double disc_amt { get; set; }
        public double cccharge { get; set; }
        public double ccFree { get; set; }
        public int onminq { get; set; }
        public int bonus { get; set; }
        public double cc1 { get; set; }
        public int store { get; set; }
        public decimal t_price { get; set; }
        public decimal scheme { get; set; }
        public decimal true_c_price { get; set; }
        public double prev_free { get; set; }
        public double prev_disc { get; set; }
        /// <summary>
        /// The invoice a line is returned against; TempsalretuInsertInvoice_dt carries it to
        /// sp_TsalretuDetInsertByInv.
        /// </summary>
        public string prev_inv_no { get; set; }
        public int order_qty { get; set; }
        public decimal xchange { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
