/*
 * Plain data classes for billing and summary report rows and parameters, with public get/set
 * properties and no logic; each property starts at its type default (0, false, null or
 * DateTime.MinValue) until assigned, and nothing here checks or links one value to another.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    /// <summary>
    /// Holds one double discount; PatientHistoryDiscount_dt has the same single property under
    /// another name.
    /// </summary>
    public class DiscByDateRange_dt
    {
        public double discount { get; set; }
    }
    public class OpdDiscSumByDateRange_dt
    {
        public double amount { get; set; }
        public double discount { get; set; }
    }
    public class PatientHistoryDiscount_dt
    {
        public double discount { get; set; }
    }
    public class PatientHistoryById_dt
    {
        /// <summary>
        /// ddate is a DateTime and bs_date a separate string, so nothing here keeps the two in
        /// step.
        /// </summary>
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public string inv_no { get; set; }
        public int hospid { get; set; }
        public int ipdno { get; set; }
        public string bedno { get; set; }
        public string servname { get; set; }
        public int qty { get; set; }
        public float rate { get; set; }
        /// <summary>
        /// rate, amount, net and copay are float while disc_amt and vatamt are double, so
        /// expressions mixing them evaluate in double and need a cast to store back into a float
        /// property.
        /// </summary>
        public float amount { get; set; }
        public double disc_amt { get; set; }
        public double vatamt { get; set; }
        public float net { get; set; }
        public float copay { get; set; }
    }
    public class SummmaryReport_dt
    {
        public bool ipd { get; set; }
        public string username { get; set; }
        public float namount { get; set; }

    }
    /// <summary>
    /// total and the opd_plus_ fields are stored values, not computed from the other properties.
    /// </summary>
    public class CashSummaryReport_dt
    {
        public int userid { get; set; }
        public string username { get; set; }
        public float total { get; set; }
        public float opd { get; set; }
        public float due_clear { get; set; }
        public float opd_plus_due_clear { get; set; }
        public float discharge { get; set; }
        public float opd_plus_discharge { get; set; }
        public float deposit { get; set; }
        public float deposit_refund { get; set; }
        public float advance { get; set; }
        public float advance_refund { get; set; }
        /// <summary>
        /// payment is the only double among these amounts.
        /// </summary>
        public double payment { get; set; }
    }
    public class CashRegisterSummarySum_dt
    {
        public double amount { get; set; }
        public double rebate { get; set; }
    }
    public class ReferwisePagesReport_dt
    {
        public int refid { get; set; }
        public string referer { get; set; }
        public int grpid { get; set; }
        public string groupname { get; set; }
        public int nob { get; set; }
        public float namt { get; set; }
    }
    public class RefererSelectBySpid_dt
    {
        public int refid { get; set; }
        public int sp_id { get; set; }
        public string referer { get; set; }
    }
    public class ServiceSalesDuePaid_dt
    {
        public double duepaid { get; set; }
    }
    /// <summary>
    /// Request parameters; firm, ipd and insurance are int here, unlike the bool ipd in
    /// SummmaryReport_dt.
    /// </summary>
    public class RefererAnalysisPost_dt
    {
        public int firm { get; set; }
        public int ipd { get; set; }
        public int insurance { get; set; }
        public string search { get; set; }
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public int userid { get; set; }
        public int refid_consid { get; set; }
    }
    public class CashSummarySumReport_dt
    {
        public double cardamount { get; set; }
        public double copayamount { get; set; }
    }
    /// <summary>
    /// Same amount columns as CashSummaryReport_dt, keyed by ad_date and bs_date instead of userid
    /// and username.
    /// </summary>
    public class DatewiseSummmaryReport_dt
    {
        public DateTime ad_date { get; set; }
        public string bs_date { get; set; }
        public float opd { get; set; }
        public float due_clear { get; set; }
        public float opd_plus_due_clear { get; set; }
        public float discharge { get; set; }
        public float opd_plus_discharge { get; set; }
        public float deposit { get; set; }
        public float deposit_refund { get; set; }
        public float advance { get; set; }
        public float advance_refund { get; set; }
        public double payment { get; set; }
        public float total { get; set; }

    }
    public class CompareReport_dt
    {
        public int refid { get; set; }
        public string referer { get; set; }
        public int cnt { get; set; }
        public double disc { get; set; }
        public float amt { get; set; }
        /// <summary>
        /// ly_cnt, ly_disc and ly_amt repeat cnt, disc and amt with identical types for a second
        /// set of figures.
        /// </summary>
        public int ly_cnt { get; set; }
        public double ly_disc { get; set; }
        public float ly_amt { get; set; }
    }
}
