/*
 * Plain data classes that hold the inputs and result rows of sales, sales-return, credit-note and
 * related reports, with public get/set properties and no methods, constructors or validation.
 * Nothing here reads or writes a database; other code must fill and read each object. Classes
 * ending in Insert_dt carry ranges, flags and ids, while the Select, Summary and Sum classes carry
 * per-row or total amounts. Value-type properties never hold null: an unset int or double reads as
 * 0, a bool as false, and a DateTime as DateTime.MinValue. Only strings start as null.
 */
using System;
using System.Data.SqlClient;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// One detail line per product on an invoice, with batch, expiry, quantities, prices and four
    /// stage names, each paired with a stage DateTime.
    /// </summary>
    public class SalrecDetails_dt
    {
        /// <summary>
        /// md_code and firm are plain ints, so a row built without them reads 0, and 0 cannot be
        /// told apart from a real code of zero.
        /// </summary>
        public int md_code { get; set; } 
        public string prodname { get; set; } 
        public int firm { get; set; } 
        public string inv_no { get; set; } 
        public string batch { get; set; } 
        /// <summary>
        /// exp_date is a non-nullable DateTime, so a missing expiry shows as DateTime.MinValue, not
        /// null.
        /// </summary>
        public DateTime exp_date { get; set; } 
        public int qty { get; set; } 
        /// <summary>
        /// free is a separate int beside qty; nothing here adds the two together.
        /// </summary>
        public int free { get; set; } 
        public double s_price { get; set; } 
        public double mrp { get; set; } 
        public string compname { get; set; } 
        public string packing_name { get; set; } 
        public string packed_name { get; set; } 
        public string ofd_name { get; set; } 
        public string delivered_name { get; set; } 
        /// <summary>
        /// None of the four stage dates is nullable, so a stage not yet reached reads as
        /// DateTime.MinValue. Callers must test for that value rather than for null.
        /// </summary>
        public DateTime packing_date { get; set; }
        public DateTime packed_date { get; set; }
        public DateTime outfordelivery_date { get; set; }
        public DateTime delivered_date { get; set; }
    }

    /// <summary>
    /// Credit-note totals for one day, keyed by both a DateTime and a separate bs_date string. The
    /// string is stored as given and is never parsed or checked against ddate.
    /// </summary>
    public class DateWiseSummaryCrnote_dt
    {
        public DateTime ddate { get; set; } 
        public string bs_date { get; set; } 
        public double namount { get; set; } 
        public double ndiscount { get; set; } 
        public double cc_charge { get; set; } 
        public double cc_free { get; set; } 
        public double nvat { get; set; } 
        public double net { get; set; } 
    }

    /// <summary>
    /// Holds the same six amount fields as DateWiseSummaryCrnote_dt but has no date keys, so it
    /// fits a single total row.
    /// </summary>
    public class DateWiseSummaryCrnoteSum_dt
    {
        public double namount { get; set; } 
        public double ndiscount { get; set; } 
        public double cc_charge { get; set; } 
        public double cc_free { get; set; } 
        public double nvat { get; set; } 
        public double net { get; set; } 
    }

    /// <summary>
    /// The same six credit-note amounts as the date-wise row, keyed instead by the pt_code number
    /// and the particular text.
    /// </summary>
    public class PartyWiseSummaryCrnote_dt
    {
        public int pt_code { get; set; } 
        public string particular { get; set; } 
        public double namount { get; set; } 
        public double ndiscount { get; set; } 
        public double cc_charge { get; set; } 
        public double cc_free { get; set; } 
        public double nvat { get; set; } 
        public double net { get; set; } 
    }

    /// <summary>
    /// Input values for the sales-return register, holding two DateTime bounds (init, final), two
    /// string bounds (rninit, rnfinal), flags, codes and session ids.
    /// </summary>
    public class SalesReturnRegisterInsert_dt
    {
        public int firm { get; set; }
        /// <summary>
        /// Here ddate is a bool, unlike the DateTime ddate in the row classes, so a value cannot be
        /// copied between them by name.
        /// </summary>
        public bool ddate { get; set; }
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        /// <summary>
        /// rninit and rnfinal are strings, so any comparison made on them is text order, not
        /// numeric: "10" sorts before "9".
        /// </summary>
        public string rninit { get; set; }
        public string rnfinal { get; set; }
        public bool ic { get; set; }
        public int pt_code { get; set; }
        public int comp_code { get; set; }
        public int div_id { get; set; }
        /// <summary>
        /// user and userid are two separate ints; setting one leaves the other at 0.
        /// </summary>
        public int user { get; set; }
        public string paidtype { get; set; }
        public string salestype { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
        public string version { get; set; }
    }

    /// <summary>
    /// One sales-return register row with its amounts, party and account codes, text fields and
    /// session ids.
    /// </summary>
    public class SalesReturnRegisterSelect_dt
    {
        public int sn { get; set; } 
        public bool paid_checked { get; set; } 
        public int rep_code { get; set; } 
        public int comp_code { get; set; } 
        public DateTime ddate { get; set; } 
        /// <summary>
        /// age is a whole-number int, so any fraction is dropped before it gets here.
        /// </summary>
        public int age { get; set; } 
        public string cr_no { get; set; } 
        public int pt_code { get; set; } 
        /// <summary>
        /// amount, discount, vat and net are stored side by side with no rule tying them together.
        /// Any check such as amount minus discount plus vat must be done by the caller.
        /// </summary>
        public double amount { get; set; } 
        public double discount { get; set; } 
        public double vat { get; set; } 
        public int ac_code { get; set; } 
        public string salestype { get; set; } 
        public string naration { get; set; } 
        public string billtime { get; set; } 
        public string bs_date { get; set; } 
        public double net { get; set; } 
        public string particular { get; set; } 
        public string contra { get; set; } 
        public string username { get; set; } 
        public bool ipd { get; set; } 
        public string ref_no { get; set; } 
        public double cc_charge { get; set; } 
        public double cc_free { get; set; } 
        public int userid { get; set; } 
        public int login_id { get; set; } 
        public int session_id { get; set; } 
        public int user { get; set; } 
        public double copay { get; set; } 
    }

    /// <summary>
    /// Sales totals that mix double and float fields. A float keeps about seven significant digits,
    /// so 1234567.89 stored in salesreturn reads back as 1234567.875. Adding it to a double field
    /// widens the value but keeps that rounding.
    /// </summary>
    public class SalesSummary_dt
    {
        public string detail { get; set; } 
        public double totalamount { get; set; } 
        public double totaldiscount { get; set; } 
        public double totalvat { get; set; } 
        public double netsales { get; set; } 
        /// <summary>
        /// salesreturn, returndiscount, returnvat and drnote are float, while the sales-side totals
        /// and crnote are double. Differences between the two sides can pick up float rounding.
        /// </summary>
        public float salesreturn { get; set; } 
        public float returndiscount { get; set; } 
        public float returnvat { get; set; } 
        public double jbook { get; set; } 
        public double crnote { get; set; } 
        public float drnote { get; set; } 
    }

    /// <summary>
    /// Register totals where every amount is float, so large sums lose cents sooner than in the
    /// double-based SalesSummary_dt.
    /// </summary>
    public class SalesRegisterSummary_dt
    {
        public int firm { get; set; }
        public string detail { get; set; } 
        public float totalamount { get; set; } 
        public float totaldiscount { get; set; } 
        public float totalvat { get; set; } 
        public float netsales { get; set; } 
        public float salesreturn { get; set; } 
        public float returndiscount { get; set; } 
        public float crnote { get; set; } 
        public float drnote { get; set; } 
    }

    /// <summary>
    /// A per-firm row of four float amounts. The type does not relate the amounts to one another in
    /// any way.
    /// </summary>
    public class Report1_dt
    {
        public int firm { get; set; } 
        public float ipdcash { get; set; } 
        public float ipdcredit { get; set; } 
        public float deposit { get; set; } 
        public float cash { get; set; } 
    }

    /// <summary>
    /// Four double totals. None of them is computed from the others inside this type.
    /// </summary>
    public class SalesSummaryCopay_dt
    {
        public double net_card { get; set; } 
        public double net_sales { get; set; } 
        public double net_return { get; set; } 
        public double net_copay { get; set; }
    }


    /// <summary>
    /// Credit-note amounts grouped by the userid number and the username text. The amount fields
    /// match the party-wise and date-wise rows.
    /// </summary>
    public class UserWiseSummaryCrnote_dt
    {
        public int userid { get; set; } 
        public string username { get; set; } 
        public double namount { get; set; } 
        public double ndiscount { get; set; } 
        public double cc_charge { get; set; } 
        public double cc_free { get; set; } 
        public double nvat { get; set; } 
        public double net { get; set; } 
    }

    /// <summary>
    /// Has the same fields and types as DateWiseSummaryCrnote_dt but is a distinct type. Neither
    /// converts to the other, so moving data between them takes one assignment per property.
    /// </summary>
    public class DatewiseSalesSummarySelect_dt
    {
        public DateTime ddate { get; set; } 
        public string bs_date { get; set; } 
        public double namount { get; set; } 
        public double ndiscount { get; set; } 
        public double cc_charge { get; set; } 
        public double cc_free { get; set; } 
        public double nvat { get; set; } 
        public double net { get; set; } 
    }

    /// <summary>
    /// Date range, firm and codes for the net-sales query.
    /// </summary>
    public class NetSalesInsert_dt
    {
        public DateTime init { get; set; }
        public DateTime final { get; set; } 
        public int firm { get; set; } 
        /// <summary>
        /// credit is an int, not a bool, so any value can be stored in it, not only 0 or 1.
        /// </summary>
        public int credit { get; set; } 
        public int code { get; set; } 
        public int userid { get; set; } 
    }

    /// <summary>
    /// One account row of the net-sales result.
    /// </summary>
    public class NetSalesSelect_dt
    {
        /// <summary>
        /// net_sales_show and vatable are strings, so the code does no boolean or numeric handling
        /// on them.
        /// </summary>
        public string net_sales_show { get; set; } 
        public string vatable { get; set; } 
        public int ac_code { get; set; } 
        public string particular { get; set; } 
        public string address { get; set; } 
        public string reg_no { get; set; } 
        public double purch { get; set; } 
        public double purretu { get; set; } 
        public double expiry { get; set; } 
        public double taxable_amount { get; set; } 
        public double nontaxable { get; set; } 
        public double vat { get; set; } 
        public double netpurch { get; set; } 
        /// <summary>
        /// balance and opening sit beside the purchase figures as independent doubles. Nothing here
        /// derives balance from opening or the other amounts.
        /// </summary>
        public double balance { get; set; } 
        public double opening { get; set; } 
        public int userid { get; set; }
        public double roundoff { get; set; }
    }

    /// <summary>
    /// Sales amounts keyed by party, with the same six amount fields as PartyWiseSummaryCrnote_dt.
    /// </summary>
    public class PartywiseSalesSummary_dt
    {
        public int pt_code { get; set; } 
        public string particular { get; set; } 
        public double namount { get; set; } 
        public double ndiscount { get; set; } 
        public double cc_charge { get; set; } 
        public double cc_free { get; set; } 
        public double nvat { get; set; } 
        public double net { get; set; } 
    }


    /// <summary>
    /// A four-field total with no cc_charge or cc_free, so it cannot hold every amount of the
    /// party-wise rows.
    /// </summary>
    public class PartyInvoiceSum_dt
    {
        public double namount { get; set; } 
        public double ndiscount { get; set; } 
        public double nvat { get; set; } 
        public double net { get; set; } 
    }


    /// <summary>
    /// One invoice line for the product-wise report, giving party, referer and salesman names,
    /// product, batch, expiry, quantity, rate and amount.
    /// </summary>
    public class ProductwiseSalesCategory_dt
    {
        public DateTime ddate { get; set; } 
        public string bs_date { get; set; } 
        public string inv_no { get; set; } 
        public string pname { get; set; } 
        public string referer { get; set; } 
        public string salesman { get; set; } 
        public int md_code { get; set; } 
        public string prodname { get; set; } 
        public string unit { get; set; } 
        public string batch { get; set; } 
        public DateTime exp_date { get; set; }
        public int qty { get; set; } 
        /// <summary>
        /// rate and amount are stored separately; nothing here checks that amount equals qty times
        /// rate.
        /// </summary>
        public double rate { get; set; } 
        public double amount { get; set; } 
    }

    /// <summary>
    /// Per-code totals of quantity and amount, with qty as an int.
    /// </summary>
    public class ProductwiseSummary_dt
    {
        public int code { get; set; } 
        public string particular { get; set; } 
        public int qty { get; set; } 
        public double amount { get; set; } 
    }

    /// <summary>
    /// Input values for the sales register, holding a DateTime range, a second pair of bill-time
    /// strings, filter flags and ids.
    /// </summary>
    public class SalesRegisterInsert_dt
    {
        public int firm { get; set; } 
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
        /// <summary>
        /// initbilltime and finalbilltime are strings, so any time-range comparison on them depends
        /// on how they are written. "9:00" sorts after "10:00" as text.
        /// </summary>
        public string initbilltime { get; set; }
        public string finalbilltime { get; set; }
        public bool returned { get; set; }
        public bool cash { get; set; }
        public bool discount { get; set; }
        public bool cancelled { get; set; }
        public int refid { get; set; }
        public bool insurance { get; set; }
        /// <summary>
        /// ssf is an int here but a bool on SalesRegisterSelect_dt, so the two cannot be assigned
        /// to each other directly.
        /// </summary>
        public int ssf { get; set; }
        public int comp_code { get; set; }
        public int div_id { get; set; }
        public int user { get; set; }
    }

    /// <summary>
    /// One sales register row carrying amounts, the cash and card split, tender and paid figures,
    /// customer and approval details, and session ids.
    /// </summary>
    public class SalesRegisterSelect_dt
    {
        /// <summary>
        /// paid_check and paid_checked are two independent bools; setting one does not change the
        /// other.
        /// </summary>
        public bool paid_check { get; set; }
        public int sn { get; set; }
        public double insurance_amount { get; set; } 
        public bool insurance { get; set; } 
        public bool ssf { get; set; }
        public bool paid_checked { get; set; } 
        public string receivedby { get; set; } 
        public int tokennumber { get; set; } 
        public bool member { get; set; } 
        public int rep_code { get; set; } 
        public int comp_code { get; set; } 
        public string compname { get; set; } 
        public DateTime ddate { get; set; } 
        public string bs_date { get; set; } 
        public string inv_no { get; set; } 
        public int pt_code { get; set; } 
        public string particular { get; set; } 
        public string reg_no { get; set; } 
        public double amount { get; set; } 
        public double cc_charge { get; set; } 
        public double cc_free { get; set; } 
        public double discount { get; set; } 
        public double vat { get; set; } 
        public double vat_free { get; set; } 
        public double net { get; set; } 
        public int userid { get; set; } 
        public string username { get; set; } 
        public string address { get; set; } 
        public bool ipd { get; set; } 
        public string mark { get; set; } 
        public string paymode { get; set; } 
        public double non { get; set; } 
        public double taxable { get; set; } 
        /// <summary>
        /// tender, paid, cash and card are all stored as given; nothing here works out change due
        /// or checks that cash plus card equals paid.
        /// </summary>
        public double tender { get; set; } 
        public double paid { get; set; } 
        public double cash { get; set; } 
        public double card { get; set; } 
        public bool delivery { get; set; } 
        public string ord_no { get; set; } 
        public string billtime { get; set; } 
        public string note { get; set; } 
        public double disc_pc { get; set; } 
        public string appby { get; set; } 
        public string reqby { get; set; } 
        public string tel_no { get; set; } 
        public int login_id { get; set; } 
        public int session_id { get; set; } 
    }

    /// <summary>
    /// Register totals, including the cash and card split and vat_free, all held as doubles.
    /// </summary>
    public class SalesRegisterSumSelect_dt
    {
        public double namount { get; set; } 
        public double ndiscount { get; set; } 
        public double nvat { get; set; } 
        public double vat_free { get; set; } 
        public double net { get; set; } 
        public double card { get; set; } 
        public double cash { get; set; } 
        public double cc_charge { get; set; } 
        public double cc_free { get; set; } 
    }

    /// <summary>
    /// Two plain ints. The type does not relate member to cnt.
    /// </summary>
    public class MemberCount_dt
    {
        public int cnt { get; set; } 
        public int member { get; set; } 
    }

    /// <summary>
    /// Amounts as float plus the ipd flag and two type strings.
    /// </summary>
    public class GroupwiseDiscountExport_dt
    {
        public float amount { get; set; } 
        public float discount { get; set; } 
        public float vat { get; set; } 
        public float net { get; set; } 
        public bool ipd { get; set; } 
        public string p_type { get; set; } 
        public string billmode { get; set; } 
    }

    /// <summary>
    /// net is a float and net_1 a double, so the same figure stored in both can differ after
    /// rounding.
    /// </summary>
    public class RefererSalesReport_dt
    {
        public int refid { get; set; } 
        public string referer { get; set; } 
        public float net { get; set; } 
        public double net_1 { get; set; }
    }

    /// <summary>
    /// Holds last-year and current quantity and amount per product, plus a growth double that this
    /// type never computes.
    /// </summary>
    public class IssueCompareWithLastYear_dt
    {
        public int dp_id { get; set; } 
        public string department { get; set; } 
        public int compcode { get; set; } 
        public string groupname { get; set; } 
        public int md_code { get; set; } 
        public string prodname { get; set; } 
        public int ly_qty { get; set; } 
        public double ly_amt { get; set; } 
        public int qty { get; set; } 
        public double amt { get; set; } 
        /// <summary>
        /// growth is filled by whoever builds the row. With an ly_amt of 0, any ratio built from
        /// the amounts would be undefined, and that case is left to the caller.
        /// </summary>
        public double growth { get; set; } 
    }

    /// <summary>
    /// A token row with non-nullable times, so a call or review that has not happened reads as
    /// DateTime.MinValue.
    /// </summary>
    public class TokenNumberByDate_dt
    {
        /// <summary>
        /// del_min is an int count of minutes, so any fraction is dropped before it is stored.
        /// </summary>
        public int del_min { get; set; } 
        public int counter { get; set; } 
        public int tokennumber { get; set; } 
        public DateTime ddate { get; set; } 
        public DateTime call_time { get; set; } 
        public DateTime review_date { get; set; } 
        public string bill_by { get; set; } 
        public string review_by { get; set; } 
        public string dispensed_by { get; set; } 
    }

    /// <summary>
    /// Per-user cash figures that mix float (sales, salretu, rbook, netcash) with double (advance,
    /// refund). netcash is stored, not computed here.
    /// </summary>
    public class CashReciptWithAdvance_dt
    {
        public int userid { get; set; } 
        public string username { get; set; } 
        public float sales { get; set; } 
        public float salretu { get; set; } 
        public double advance { get; set; } 
        public double refund { get; set; } 
        public float rbook { get; set; } 
        public float netcash { get; set; } 
    }

    /// <summary>
    /// A wide sales detail line joining party, representative, product, batch, prices, shipment and
    /// company data in one flat row.
    /// </summary>
    public class SalesDetailReportDraritra_dt
    {
        public int pt_code { get; set; } 
        public string particular { get; set; } 
        public string address { get; set; } 
        public string hq { get; set; } 
        public int rep_code { get; set; } 
        public string repname { get; set; } 
        public string inv_no { get; set; } 
        public DateTime ddate { get; set; } 
        public int md_code { get; set; } 
        public string prodname { get; set; } 
        public string unit { get; set; } 
        public string batch { get; set; } 
        public DateTime exp_date { get; set; } 
        public int qty { get; set; } 
        public int free { get; set; } 
        /// <summary>
        /// c_price, s_price and mrp are kept side by side, with amount stored separately and not
        /// derived from them here.
        /// </summary>
        public double c_price { get; set; } 
        public double s_price { get; set; } 
        public double mrp { get; set; } 
        public double amount { get; set; } 
        /// <summary>
        /// tran_date is a separate DateTime from ddate, and neither is ordered against the other by
        /// this type.
        /// </summary>
        public DateTime tran_date { get; set; } 
        public string ship_via { get; set; } 
        public string cn_no { get; set; } 
        public int cs { get; set; } 
        public string compname { get; set; } 
        public string division_name { get; set; } 
        public string remarks { get; set; } 
    }
}
