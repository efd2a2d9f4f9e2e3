/*
 * Extends salesheader_dt with the columns only a sales invoice has, so one object carries a whole
 * exported row to sp_salesinsert. Each property is sent as a parameter of the same name, which
 * makes the property names part of the procedure's contract: renaming a property renames its
 * parameter. Value types are nullable throughout, so a NULL in the export is passed on instead of
 * becoming 0, false or DateTime.MinValue.
 */
using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// One row of the sales table, the sales invoice header, as another installation exports it;
    /// POST api/SalesData passes each row to sp_salesinsert (one parameter per property). Value
    /// columns are nullable so that a NULL of the exported row reaches the procedure as NULL.
    /// </summary>
    public class sales_dt : salesheader_dt
    {
        public string inv_no { get; set; }
        public double? cash_disc { get; set; }
        public double? free_disc { get; set; }
        public double? less1 { get; set; }
        public double? less2 { get; set; }
        public string billno { get; set; }
        public string transport { get; set; }
        public int? case_ { get; set; }
        public DateTime? duedate { get; set; }
        public string freightcap { get; set; }
        public double? spl_disc { get; set; }
        public string ord_no { get; set; }
        public DateTime? ord_date { get; set; }
        public string booked_by { get; set; }
        public string doc_thru { get; set; }
        public string ship_via { get; set; }
        public double? excise { get; set; }
        public string cn_no { get; set; }
        public DateTime? base_date { get; set; }
        public int? case_no { get; set; }
        public DateTime? cn_date { get; set; }
        public string fright_type { get; set; }
        public string doctor { get; set; }
        /// <summary>
        /// tender and change are double? values sent as float. This class checks nothing, so both
        /// reach the procedure exactly as given.
        /// </summary>
        public double? tender { get; set; }
        public double? change { get; set; }
        public string challan { get; set; }
        /// <summary>
        /// bool? flags such as bulk_post, cancelled and received keep NULL apart from false and are
        /// sent to bit parameters.
        /// </summary>
        public bool? bulk_post { get; set; }
        public bool? bulk_issue { get; set; }
        public int? bulk_code { get; set; }
        public DateTime? tran_date { get; set; }
        public string paymode { get; set; }
        public string ref_code { get; set; }
        public string ref_no { get; set; }
        public double? cash { get; set; }
        public double? card { get; set; }
        public bool? delivery { get; set; }
        public int? billingon { get; set; }
        /// <summary>
        /// r_fy and r_no are strings, so leading zeros or letters in the exported values are kept
        /// as they are.
        /// </summary>
        public string r_fy { get; set; }
        public string r_no { get; set; }
        public DateTime? del_date { get; set; }
        public int? del_userid { get; set; }
        public string del_time { get; set; }
        public double? del_discount { get; set; }
        public double? disc_pc { get; set; }
        public string reqby { get; set; }
        public string appby { get; set; }
        public string tel_no { get; set; }
        public string prescription_no { get; set; }
        public int? print_count { get; set; }
        public bool? cancelled { get; set; }
        public bool? discount_print { get; set; }
        public string challan_no { get; set; }
        public DateTime? challan_date { get; set; }
        public bool? safemohter { get; set; }
        public string countername { get; set; }
        public int? tokenno { get; set; }
        public int? tokennumber { get; set; }
        public int? bank_code { get; set; }
        public int? card_code { get; set; }
        public int? discount_id { get; set; }
        public int? freight_code { get; set; }
        public int? reward_point { get; set; }
        public int? prev_reward { get; set; }
        public int? pay_reward { get; set; }
        public double? reward_rate { get; set; }
        public double? redeem_amount { get; set; }
        public string trace_id { get; set; }
        public bool? received { get; set; }
        public int? received_id { get; set; }
        /// <summary>
        /// Like the other DateTime? columns, received_date is sent as NULL when the export had no
        /// value, not as DateTime.MinValue, which SQL datetime could not hold.
        /// </summary>
        public DateTime? received_date { get; set; }
    }
}
