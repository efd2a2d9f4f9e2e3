/*
 * Declares plain data classes that each carry one row or one total of purchase figures. They have
 * only public get/set auto-properties, with no constructors, logic or validation. Until a caller
 * fills them, numbers are 0, strings null, flags false and dates DateTime.MinValue. No class
 * refers to another. Many reuse the same field names and types, such as compcode, inv_no, bs_date,
 * ddate and the userid, login_id and session_id trio.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    // purchase process
    public class AdjustmentStockList_dt
    {
        /// <summary>
        /// type is a free string, so no fixed set of values is enforced here.
        /// </summary>
        public string type { get; set; }
        public int compcode { get; set; }
        public int md_code { get; set; }
        public string batch { get; set; }
        /// <summary>
        /// exp_date is a non-nullable DateTime, so an unset expiry cannot be null and reads as
        /// 0001-01-01 instead.
        /// </summary>
        public DateTime exp_date { get; set; }
        public int qty { get; set; }
        public double rate { get; set; }
        public double c_price { get; set; }
        public DateTime ddate { get; set; }
        public string inv_no { get; set; }
        public string prodname { get; set; }
        /// <summary>
        /// bs_date is plain text kept beside the DateTime ddate, so its format is not checked and
        /// nothing keeps the two in step.
        /// </summary>
        public string bs_date { get; set; }
    }

    /// <summary>
    /// All four totals are double, so binary rounding applies: adding 0.1 and 0.2 yields
    /// 0.30000000000000004 unless the result is rounded before display.
    /// </summary>
    public class PurchaseReturnBookSum_dt
    {
        public double vat { get; set; }

        public double discount { get; set; }

        public double namount { get; set; }

        public double net { get; set; }
    }

    /// <summary>
    /// net is stored, not derived from purch and purretu, so whatever fills the object must keep
    /// the three values consistent.
    /// </summary>
    public class CompanyVsSupplier_dt
    {
        public int pt_code { get; set; }

        public string particular { get; set; }

        public int compcode { get; set; }

        public string compname { get; set; }

        public double purch { get; set; }

        public double purretu { get; set; }

        public double net { get; set; }
    }

    /// <summary>
    /// net is an independent field rather than a sum of totalamount, totaldiscount and totalvat, so
    /// setting one does not update the others.
    /// </summary>
    public class CompanywisePurchaseSelect_dt
    {
        public int compcode { get; set; }

        public string compname { get; set; }

        public double totalamount { get; set; }

        public double totaldiscount { get; set; }

        public double totalvat { get; set; }

        public double net { get; set; }
    }

    /// <summary>
    /// Same compcode and compname shape as the select row above, but with a single amount.
    /// </summary>
    public class CompanywisePurchaseGet_dt
    {
        public int compcode { get; set; }

        public string compname { get; set; }

        public double amount { get; set; }
    }

    /// <summary>
    /// Holds only the amount, with the same double type as CompanywisePurchaseGet_dt.amount, so a
    /// per-row amount can be copied in without conversion.
    /// </summary>
    public class CompanywisePurchaseGetSum_dt
    {
        public double amount { get; set; }
    }

    /// <summary>
    /// qty and free are int, so fractional quantities cannot be held; prices and disc are double.
    /// </summary>
    public class ProductPriceCompare_dt
    {
        public string bs_date { get; set; }

        public DateTime ddate { get; set; }

        public string inv_no { get; set; }

        public int pt_code { get; set; }

        public string particular { get; set; }

        public double i_price { get; set; }

        public double s_price { get; set; }

        public string batch { get; set; }

        public int qty { get; set; }

        public int free { get; set; }

        public double disc { get; set; }

        public double mrp { get; set; }
    }

    /// <summary>
    /// amount is not computed from qty, i_price or disc, so changing one leaves the others as they
    /// were.
    /// </summary>
    public class PurchDetailDrug_dt
    {
        public DateTime ddate { get; set; }

        public string bs_date { get; set; }

        public string inv_no { get; set; }

        public string bill_no { get; set; }

        public string particular { get; set; }

        public string compname { get; set; }

        public string prodname { get; set; }

        public string batch { get; set; }

        public DateTime exp_date { get; set; }

        public int qty { get; set; }

        public int free { get; set; }

        public double i_price { get; set; }

        public double disc { get; set; }

        public double amount { get; set; }

        public double c_price { get; set; }

        public double s_price { get; set; }

        public double mrp { get; set; }

        public double vat { get; set; }
    }

    /// <summary>
    /// Nothing enforces that init is on or before final, so a reversed range is accepted as given.
    /// </summary>
    public class PurchaseBookInsert_dt
    {
        public DateTime init { get; set; }

        public DateTime final { get; set; }

        public int firm { get; set; }

        /// <summary>
        /// Both flags default to false when a caller omits them.
        /// </summary>
        public bool ic { get; set; }

        public bool bulk { get; set; }

        /// <summary>
        /// The same three ids appear in PurchaseBookSelect_dt and Delete_dt with matching int
        /// types.
        /// </summary>
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }

    /// <summary>
    /// The date text here is named bsdate without the underscore used elsewhere, so any name-based
    /// mapping sees it as a different key from bs_date.
    /// </summary>
    public class PurchaseBookSelect_dt
    {
        public DateTime ddate { get; set; }

        public string inv_no { get; set; }

        public int pt_code { get; set; }

        public string bill_no { get; set; }

        public DateTime bill_date { get; set; }

        /// <summary>
        /// cash is a string rather than a bool, so it can hold any text.
        /// </summary>
        public string cash { get; set; }

        public double amount { get; set; }

        public double discount { get; set; }

        public double freight { get; set; }

        public double vat { get; set; }

        public double free_vat { get; set; }

        public double excise { get; set; }

        public double adjust { get; set; }

        public double cc_charge { get; set; }

        public double cc_free { get; set; }

        /// <summary>
        /// age is an int, so it holds whole numbers only.
        /// </summary>
        public int age { get; set; }

        public double namount { get; set; }

        public double net { get; set; }

        public string bsdate { get; set; }

        public string particular { get; set; }

        public string username { get; set; }

        public string mark { get; set; }

        public string compname { get; set; }

        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }

    }

    /// <summary>
    /// Holds only column totals, with no row identity, and all values are double.
    /// </summary>
    public class PurchaseBookTotalSelect_dt
    {
        public double amount { get; set; }

        public double cc_charge { get; set; }

        public double cc_free { get; set; }

        public double discount { get; set; }

        public double vat { get; set; }

        public double free_vat { get; set; }

        public double net { get; set; }
    }

    /// <summary>
    /// Carries only the three ids found in the purchase book classes, with no key of the row
    /// itself.
    /// </summary>
    public class Delete_dt
    {
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }

    public class PurchaseDetailExport_dt
    {
        public string bs_date { get; set; }

        public string inv_no { get; set; }

        public string particular { get; set; }

        public int md_code { get; set; }

        public string prodname { get; set; }

        public string unit { get; set; }

        public string batch { get; set; }

        public DateTime exp_date { get; set; }

        public int qty { get; set; }

        public int free { get; set; }

        public double i_price { get; set; }

        public double c_price { get; set; }

        public double s_price { get; set; }

        /// <summary>
        /// margin is stored, not calculated from c_price and s_price.
        /// </summary>
        public double margin { get; set; }

    }

    /// <summary>
    /// Pairs each current value with a prev_ counterpart and a string flag; the flags are free
    /// text, and nothing here sets them from the value pairs.
    /// </summary>
    public class PurcdetFlagReport_dt
    {
        public DateTime ddate { get; set; }

        public string bs_date { get; set; }

        public string inv_no { get; set; }

        public int pt_code { get; set; }

        public string particular { get; set; }

        public int md_code { get; set; }

        public string prodname { get; set; }

        public string unit { get; set; }

        public string batch { get; set; }

        public DateTime exp_date { get; set; }

        public int qty { get; set; }

        public int free { get; set; }

        public double i_price { get; set; }

        public double c_price { get; set; }

        public double s_price { get; set; }

        public double mrp { get; set; }

        public double disc { get; set; }

        /// <summary>
        /// prev_inv_no is a separate string, so a row can name a different invoice than inv_no.
        /// </summary>
        public string prev_inv_no { get; set; }

        public double prev_i_price { get; set; }

        public double prev_s_price { get; set; }

        public double prev_mrp { get; set; }

        public double prev_disc { get; set; }

        /// <summary>
        /// prev_free is double while free is int, so a previous value such as 2.5 fits here but not
        /// in free.
        /// </summary>
        public double prev_free { get; set; }

        public string s_price_flag { get; set; }

        public string i_price_flag { get; set; }

        public string mrp_flag { get; set; }

        public string disc_flag { get; set; }

        public string free_flag { get; set; }
    }

    /// <summary>
    /// purch and purretu are int here, while CompanyVsSupplier_dt holds fields of the same names as
    /// double; converting between the two drops any fraction, for example 3.7 becomes 3.
    /// </summary>
    public class PurchaseReturnTotalCount_dt
    {
        public int ac_code { get; set; }

        public string particular { get; set; }

        public int purch { get; set; }

        public int purretu { get; set; }

        public double pc { get; set; }

    }

    /// <summary>
    /// Supplier details are plain strings, and there is no pt_code, so the row carries no numeric
    /// supplier key.
    /// </summary>
    public class PurchaseDetailExportSelect_dt
    {
        public DateTime ddate { get; set; }

        public string supplier { get; set; }

        public string address { get; set; }

        public string inv_no { get; set; }

        public int md_code { get; set; }

        public string prodname { get; set; }

        public string batch { get; set; }

        public DateTime exp_date { get; set; }

        public double i_price { get; set; }

        public int qty { get; set; }

        public int free { get; set; }

    }

    /// <summary>
    /// stock is double while qty and free are int, so stock can hold fractions the quantity fields
    /// cannot.
    /// </summary>
    public class PurchaseDetailReport_dt
    {
        public DateTime ddate { get; set; }

        public string inv_no { get; set; }

        public int pt_code { get; set; }

        public string particular { get; set; }

        public string compname { get; set; }

        public int md_code { get; set; }

        public string prodname { get; set; }

        public int qty { get; set; }

        public int free { get; set; }

        public double i_price { get; set; }

        public double cc { get; set; }

        public double disc { get; set; }

        public double c_price { get; set; }

        public double s_price { get; set; }

        public double mrp { get; set; }

        /// <summary>
        /// mrp_ic_nc is text, so no fixed set of values is enforced.
        /// </summary>
        public string mrp_ic_nc { get; set; }

        public double stvalue { get; set; }

        public double freerate { get; set; }

        public double amount { get; set; }

        public double freevalue { get; set; }

        public double stock { get; set; }
    }

    /// <summary>
    /// A compact row with one qty and one amount; amount is not derived from qty.
    /// </summary>
    public class PurchaseReport1_dt
    {
        public DateTime ddate { get; set; }

        public string bs_date { get; set; }

        public string inv_no { get; set; }

        public string supplier { get; set; }

        public string prodname { get; set; }

        public string bill_no { get; set; }

        public int qty { get; set; }

        public double amount { get; set; }
    }

    /// <summary>
    /// pan is a string, so leading zeros survive: "012" stays "012", where an int would become 12.
    /// </summary>
    public class PurchaseSalesExport_dt
    {
        public string pan { get; set; }

        public string name_of_tax_payer { get; set; }

        public string trade_name_type { get; set; }

        public string purchase_sale { get; set; }

        public double taxable_amount { get; set; }

        public double exempted_amount { get; set; }
    }

    /// <summary>
    /// Amounts here are float, not double, giving about seven significant digits: 12345678.9 is
    /// stored as 12345679.
    /// </summary>
    public class PurchaseVatReport_dt
    {
        public string type { get; set; }

        public string salestype { get; set; }

        public string bs_date { get; set; }

        public string bill_no { get; set; }

        public string inv_no { get; set; }

        public int pt_code { get; set; }

        public string particular { get; set; }

        public string reg_no { get; set; }

        public float amount { get; set; }

        public float discount { get; set; }

        public float totalsales { get; set; }

        public float nontaxable { get; set; }

        public float taxable_amount { get; set; }

        public float vat { get; set; }

        public float adjust { get; set; }

        public float net { get; set; }
        /// <summary>
        /// total_purchase is separate from net and amount, with no relation enforced between them.
        /// </summary>
        public float total_purchase { get; set; }
        public int qty { get; set; }
    }

    /// <summary>
    /// closing is not computed from opening, purch, purretu, expiry and vat, so consistency rests
    /// on whoever fills the object.
    /// </summary>
    public class SupplierNetPurchase_dt
    {
        public int ac_code { get; set; }

        public string particular { get; set; }

        public string reg_no { get; set; }

        public double opening { get; set; }

        public double purch { get; set; }

        public double purretu { get; set; }

        public double expiry { get; set; }

        public double vat { get; set; }

        public double netpurch { get; set; }

        public double closing { get; set; }
    }

    /// <summary>
    /// Per-document row without a supplier field, so the supplier is not carried on each instance.
    /// </summary>
    public class SupplierwisePurchaseDetailSelect_dt
    {
        public DateTime ddate { get; set; }

        public string bs_date { get; set; }

        public string inv_no { get; set; }

        public string bill_no { get; set; }

        public double amount { get; set; }

        public double discount { get; set; }

        public double vat { get; set; }

        public double cc_charge { get; set; }

        public double cc_free { get; set; }

        public double freight { get; set; }

        public double adjust { get; set; }

        public double net { get; set; }
    }

    public class SupplierwisePurchaseSelect_dt
    {
        public int pt_code { get; set; }

        public string particular { get; set; }

        /// <summary>
        /// email and email1 are unchecked strings; either may be null or hold any text.
        /// </summary>
        public string email { get; set; }

        public string email1 { get; set; }

        public double amount { get; set; }

        public double discount { get; set; }

        public double vat { get; set; }

        public double adjust { get; set; }

        public double cc_charge { get; set; }

        public double cc_free { get; set; }

        public double net { get; set; }
    }
}
