/*
 * Represents one printed MRN line: the purcdet line's members come from the base type, and the
 * members here add the product, its margin, the price flags and the header columns of the purchase
 * invoice. The invoice and the line share several column names, so the invoice's copies carry a
 * trailing underscore or a details_ prefix, which lets both sets sit on one row without clashing.
 */
using System;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Row of sp_PrintMRN: one purchase line (the purcdet columns) with its product, margin and
    /// price flags (H higher, L lower than the previous purchase), and the columns of its purchase
    /// invoice; the invoice's cc_inc, bill_date, vat, excise and scheme come as cc_inc_,
    /// bill_date_, details_vat, excise_ and scheme_.
    /// </summary>
    public class PrintMRN_dt : purcdet_dt
    {
        /// <summary>
        /// vatamt, vat_, details_vat and new_vat are four distinct members, and this type computes
        /// none of them from another.
        /// </summary>
        public double vatamt { get; set; }
        public int cc_inc_ { get; set; }
        public int vat_inc { get; set; }
        public string mrn { get; set; }
        public string bill_no { get; set; }
        public DateTime bill_date_ { get; set; }
        public double amount { get; set; }
        public double discount { get; set; }
        public double net { get; set; }
        public string netinwords { get; set; }
        public double details_vat { get; set; }
        public double freight { get; set; }
        public double excise_ { get; set; }
        public double cc_charge { get; set; }
        public double cc_free { get; set; }
        public string billtime { get; set; }
        public string remarks { get; set; }
        public bool nctrade { get; set; }
        public bool ncbill { get; set; }
        public double adjust { get; set; }
        public bool purchcomp { get; set; }
        public bool discccon { get; set; }
        public bool discon { get; set; }
        public string cash { get; set; }
        public string tran_type { get; set; }
        public double rd { get; set; }
        public double freight_amt { get; set; }
        public double scheme_ { get; set; }
        public double extra { get; set; }
        public string salestype { get; set; }
        public double vatadjust { get; set; }
        public double vatable_amt { get; set; }
        public double nonvatable_amt { get; set; }
        public double vat_free_prod { get; set; }
        public string particular { get; set; }
        public string subdept { get; set; }
        public string bs_date { get; set; }
        public string bs_billdate { get; set; }
        public string username { get; set; }
        public double tds_amount { get; set; }
        /// <summary>
        /// vat_, cc_free_ and cc_charge_ are separate from details_vat and from the unsuffixed
        /// cc_free and cc_charge above, so map each one to its own column and keep them apart.
        /// </summary>
        public double vat_ { get; set; }
        public double cc_free_ { get; set; }
        public double cc_charge_ { get; set; }
        public bool website_update { get; set; }
        public bool vat_free { get; set; }
        /// <summary>
        /// The new_ members form a parallel set of charges and adjustments; the type only holds
        /// them and does no arithmetic between them and their unprefixed counterparts.
        /// </summary>
        public double new_cc_charge { get; set; }
        public double new_cc_free { get; set; }
        public double new_excise { get; set; }
        public double new_extra { get; set; }
        public double new_disc { get; set; }
        public double new_rd { get; set; }
        public double new_freight { get; set; }
        public double new_scheme { get; set; }
        public double new_vat { get; set; }
        public double new_vatadjust { get; set; }
        public double new_vat_free { get; set; }
        public double new_adjust { get; set; }
        public double new_pc { get; set; }
        public string prodname { get; set; }
        public string unit { get; set; }
        public double margin { get; set; }
        /// <summary>
        /// Each of the five flags is text rather than a bool because it marks two states: H when
        /// the price is higher than on the previous purchase and L when it is lower.
        /// </summary>
        public string s_price_flag { get; set; }
        public string i_price_flag { get; set; }
        public string mrp_flag { get; set; }
        public string disc_flag { get; set; }
        public string free_flag { get; set; }
    }
}
