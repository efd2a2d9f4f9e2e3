/*
 * Request and result shapes for a stock and sales summary, with no logic in any of them. Three
 * request classes carry the filters, from a date range in init and final to firm, store, group and
 * company codes. StkSalesSummary holds one product's row of quantities and values.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.BelmedorStock
{
    #region user interface
    /// <summary>
    /// Carries nearly all the fields of StkSalesSummaryModel and StkSalesSummaryModel1 in one
    /// object, but lacks disc, tag and template_id. It names the exchange rate XCHNGRT rather than
    /// gXCHNGRT, so mapping from StkSalesSummaryModel must copy that field by hand.
    /// </summary>
    public class StkSalesSummaryModelMaster
    {
        /// <summary>
        /// init and final are strings rather than DateTime, so whatever reads them must parse the
        /// dates itself.
        /// </summary>
        public string init { get; set; }
        public string final { get; set; }
        public int c_price { get; set; }
        public Double XCHNGRT { get; set; }
        public int status { get; set; }
        public int firm { get; set; }
        public int userid { get; set; }
        public int all_firm { get; set; }
        public bool bulk_stk { get; set; }
        public bool edited { get; set; }
        public int super { get; set; }
        public int store { get; set; }
        public int grpid { get; set; }
        public int compcode { get; set; }
        public int ac_code { get; set; }
        public bool zero { get; set; }
        public bool sales { get; set; }
        public string bulksystem { get; set; }
        public int div_id { get; set; }
    }
    public class StkSalesSummaryModel
    {
        public string init { get; set; }
        public string final { get; set; }
        public int c_price { get; set; }
        public double gXCHNGRT { get; set; }
        public int status { get; set; }
        public int firm { get; set; }
        public int userid { get; set; }
        public int all_firm { get; set; }
        public bool bulk_stk { get; set; }
        public bool edited { get; set; }
        public int super { get; set; }
        public int store { get; set; }
        public int grpid { get; set; }
        public bool disc { get; set; }
        public string tag { get; set; }
    }

    public class StkSalesSummaryModel1
    {
        public int userid { get; set; }
        public int compcode { get; set; }
        public int firm { get; set; }
        public int ac_code { get; set; }
        public bool zero { get; set; }
        public bool sales { get; set; }
        public string bulksystem { get; set; }
        public int div_id { get; set; }
        public int grpid { get; set; }
        public int template_id { get; set; }
    }
    public class StkSalesSummary
    {
        public int firm { get; set; }
        public int userid { get; set; }
        public int compcode { get; set; }
        public string compname { get; set; }
        public string ref_code { get; set; }
        /// <summary>
        /// md_code is a string here, though the Drug model holds it as an int.
        /// </summary>
        public string md_code { get; set; }
        public string prodname { get; set; }
        public int wsunit { get; set; }
        public string Pack { get; set; }
        /// <summary>
        /// The quantity columns are int and the value columns decimal. Nothing here ties Total or
        /// Closing to the other counts, so they keep whatever the filler put in.
        /// </summary>
        public int opst { get; set; }
        public int purch { get; set; }
        public int sretu { get; set; }
        public int Total { get; set; }
        public int sales { get; set; }
        public int free { get; set; }
        public int adjust { get; set; }
        public int Closing { get; set; }
        public decimal LRate { get; set; }
        public decimal StValue { get; set; }
        public decimal SlValue { get; set; }
    }
    #endregion
}
