/*
 * Plain data classes with no behaviour: company list input and output, drugs, drug groups,
 * generics and sales bill lines, shaped to carry values between callers. Nothing here validates or
 * computes, so every rule on these values lives with the code that fills or reads them.
 */
using System;
using System.Data.SqlClient;

namespace belmedor.api.Belmedor.Models.Belmedor
{
    public class CmplistOutPut
    {
        public int compcode { get; set; }
        public string compname { get; set; }
        public int firm { get; set; }
        public decimal custom { get; set; }
        public Boolean superstock { get; set; }
        public Boolean ncbill { get; set; }
        public Boolean published { get; set; }
    }
    /// <summary>
    /// Input side of the company list. An unset comp_code reads as 0 and an unset search as null,
    /// so the code that reads this must tell those defaults apart from real values.
    /// </summary>
    public class CmplistInPut
    {
        public int comp_code { get; set; }
        public string search { get; set; }
    }
    /// <summary>
    /// Drug holds each code beside its display name, such as compcode with compname and catid with
    /// category_name. The two are separate properties, so nothing keeps them in step when one
    /// changes.
    /// </summary>
    public class Drug
    {
        public int md_code { get; set; }
        public string prodname { get; set; }
        public string unit { get; set; }
        public string packing { get; set; }
        public int compcode { get; set; }
        public string compname { get; set; }
        public string generic { get; set; }
        public string groupname { get; set; }
        public decimal s_price { get; set; }
        public string remarks { get; set; }
        public string product_info { get; set; }
        public int catid { get; set; }
        public string category_name { get; set; }
        public int stock { get; set; }
        /// <summary>
        /// onlinedisc is a double while s_price is a decimal, so C# needs an explicit cast before
        /// the two can be combined in arithmetic.
        /// </summary>
        public double onlinedisc { get; set; }
        public Boolean published { get; set; }
    }
    public class Druggroup
    {
        public int grpid { get; set; }
        public string groupname { get; set; }
    }
    public class DrugProductInfo
    {
        public int md_code { get; set; }
        public string product_info { get; set; }
    }
    public class generic
    {
        /// <summary>
        /// genid is a string here but an int in genericlist_dt, so copying one to the other needs a
        /// parse or a ToString.
        /// </summary>
        public string genid { get; set; }
        public string genericname { get; set; }
        public int grpid { get; set; }
        public int drugcat { get; set; }
        public bool morning { get; set; }
        public bool afternoon { get; set; }
        public bool evening { get; set; }
        public bool night { get; set; }
        public bool empty { get; set; }
        public bool after_meal { get; set; }
        public bool before_meal { get; set; }
        public bool sleep { get; set; }
        public string times { get; set; }
        public string english { get; set; }
        public string nepali { get; set; }
        public int days { get; set; }
        public string remarks { get; set; }
        public int dosetype { get; set; }
        public int dose_Detail { get; set; }
        public string product_info { get; set; }
        public string hib_code { get; set; }
        public string ssf_code { get; set; }
    }
    public class genericlist_dt
    {
        public int genid { get; set; }
        public string genericname { get; set; }
        public string product_info { get; set; }
    }
    public class SalesBillDetail
    {
        public int sn { get; set; }
        public int md_code { get; set; }
        public string batch { get; set; }
        public int qty { get; set; }
        public int free { get; set; }
        public decimal rate { get; set; }
        public decimal cc { get; set; }
        public string prodname { get; set; }
        /// <summary>
        /// exp_date is a non-nullable DateTime, so a line that never set it holds DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime exp_date { get; set; }
        public string unit { get; set; }
        public string lens { get; set; }
        public int drugcat { get; set; }
        public string vattype { get; set; }
        public string rackno { get; set; }
    }
}
