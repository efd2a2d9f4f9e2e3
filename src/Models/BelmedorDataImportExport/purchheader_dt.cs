/*
 * Holds the header columns shared by purchase invoices and purchase returns, so purch_dt and
 * purretu_dt inherit one definition. Dapper sends each property as a parameter of the same name.
 * Adding, renaming or removing a property here therefore changes the calls to both sp_PurchInsert
 * and sp_purretuInsert. Every value type is nullable, which keeps NULL apart from zero, false or a
 * default date.
 */
using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// The columns that the purchase header tables purch (purchases) and purretu (purchase returns)
    /// have in common; purch_dt and purretu_dt add their own.
    /// </summary>
    public class purchheader_dt
    {
        public DateTime? ddate { get; set; }
        public string fy { get; set; }
        public string inv_no { get; set; }
        public int? cc_inc { get; set; }
        public int? vat_inc { get; set; }
        public string mrn { get; set; }
        public string bill_no { get; set; }
        public DateTime? bill_date { get; set; }
        public int? pt_code { get; set; }
        /// <summary>
        /// The double? columns, such as amount and vat, go to SQL Server as float. A value like 0.1
        /// is carried as its nearest binary fraction, not as an exact decimal.
        /// </summary>
        public double? amount { get; set; }
        public double? discount { get; set; }
        public double? vat { get; set; }
        public double? freight { get; set; }
        public double? excise { get; set; }
        public double? cc_charge { get; set; }
        public double? cc_free { get; set; }
        public double? gross_amt { get; set; }
        public double? less_amt { get; set; }
        public string less_for { get; set; }
        public string goods { get; set; }
        public string cu_name { get; set; }
        public double? cu_value { get; set; }
        public string cu_regno { get; set; }
        public DateTime? cu_regdate { get; set; }
        public double? cu_amount { get; set; }
        public double? cu_vat { get; set; }
        public double? adv_tax { get; set; }
        public string rec_no { get; set; }
        public double? localtax { get; set; }
        public double? misctax { get; set; }
        public double? clearance { get; set; }
        public string transport { get; set; }
        /// <summary>
        /// As a bool?, an unset flag stays NULL instead of becoming false; posted, purchcomp and
        /// bulk_issue are sent as bit parameters.
        /// </summary>
        public bool? posted { get; set; }
        /// <summary>
        /// user and firm are int?, so a missing value is sent as a NULL parameter, not as 0.
        /// </summary>
        public int? user { get; set; }
        public int? firm { get; set; }
        public string billtime { get; set; }
        public string remarks { get; set; }
        public int? compcode { get; set; }
        public string tag { get; set; }
        public bool? purchcomp { get; set; }
        public double? adjust { get; set; }
        public string cash { get; set; }
        public double? rd { get; set; }
        public double? scheme { get; set; }
        public double? extra { get; set; }
        public string salestype { get; set; }
        public double? paid { get; set; }
        public double? vatadjust { get; set; }
        public int? div_id { get; set; }
        public double? free_vat { get; set; }
        public bool? bulk_issue { get; set; }
    }
}
