/*
 * Carries one exported sales header row as plain properties with no logic. Every value type is
 * nullable, so a column that was NULL in the export stays null instead of becoming 0, false or
 * DateTime.MinValue. Strings stay as sent. The IRD columns here use bool? for is_realtime, unlike
 * the 1 or 0 int that BillViewModel1 takes.
 */
using System;

namespace belmedor.api.Belmedor.Models.BelmedorDataImportExport
{
    /// <summary>
    /// The columns that the sales header tables sales (sales invoices) and crnote (credit notes,
    /// the sales returns) have in common; sales_dt and crnote_dt add their own.
    /// </summary>
    public class salesheader_dt
    {
        public int? firm { get; set; }
        public string fy { get; set; }
        public DateTime? ddate { get; set; }
        public int? hospid { get; set; }
        public int? pt_code { get; set; }
        /// <summary>
        /// Money columns are double?, which is binary floating point, so a total of them can carry
        /// tiny rounding, unlike the decimal columns of CashCollectionReport_dt.
        /// </summary>
        public double? amount { get; set; }
        public double? discount { get; set; }
        public double? freight { get; set; }
        public double? vat { get; set; }
        public string note { get; set; }
        public int? user { get; set; }
        public string vr_no { get; set; }
        public double? cc_charge { get; set; }
        public double? cc_free { get; set; }
        public int? comp_code { get; set; }
        public int? rep_code { get; set; }
        public string salestype { get; set; }
        public string billtime { get; set; }
        public string series { get; set; }
        /// <summary>
        /// bool? gives three states: true, false, or null when the exported row had no value.
        /// </summary>
        public bool? member { get; set; }
        public int? refid { get; set; }
        public bool? posted { get; set; }
        public bool? ipd { get; set; }
        public int? ipdno { get; set; }
        public bool? department { get; set; }
        public double? scheme { get; set; }
        public int? sm_code { get; set; }
        public int? vat_type { get; set; }
        public bool? opd { get; set; }
        public double? claim { get; set; }
        public double? rd { get; set; }
        public double? extra { get; set; }
        public int? dm_code { get; set; }
        public double? paid { get; set; }
        public int? dp_id { get; set; }
        public double? roundoff { get; set; }
        public string naration { get; set; }
        public double? taxable_amount { get; set; }
        public string bedno { get; set; }
        /// <summary>
        /// cancel_id and cancel_date are separate nullable columns, and nothing here requires one
        /// when the other is set; the same holds for the paid_ and delivery_ pairs below.
        /// </summary>
        public int? cancel_id { get; set; }
        public DateTime? cancel_date { get; set; }
        public bool? insurance { get; set; }
        public int? div_id { get; set; }
        public bool? sync_with_ird { get; set; }
        public bool? is_realtime { get; set; }
        public DateTime? ird_datetime { get; set; }
        public double? vat_free { get; set; }
        public string claim_code { get; set; }
        public bool? paid_checked { get; set; }
        public int? paid_id { get; set; }
        public DateTime? paid_date { get; set; }
        public int? delivery_id { get; set; }
        public DateTime? delivery_date { get; set; }
    }
}
