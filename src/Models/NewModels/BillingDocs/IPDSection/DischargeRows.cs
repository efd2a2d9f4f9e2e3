/*
 * Holds the discharge and inpatient rows that the discharge screens pass to and read from their
 * procedures. DischargeSheetSelect_dt inherits every insert field, so a selected sheet carries the
 * same values that were inserted plus the patient columns, and a change to the insert shape also
 * changes the select shape. DischargeReport_dt and DischargeReportCount_dt answer the same date
 * range, one with the rows and the other with their number.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    /// <summary>A discharge sheet (discharge_sheet) as sp_DischargeSheetInsert takes it.</summary>
    public class DischargeSheetInsert_dt
    {
        public string inv_no { get; set; }
        public DateTime ddate { get; set; }
        public int ipdno { get; set; }
        public int refid { get; set; }
        public int consid { get; set; }
        /// <summary>
        /// The dates here are plain DateTime, so a date that a caller leaves out binds as
        /// DateTime.MinValue (0001-01-01), not as null.
        /// </summary>
        public DateTime cons_date { get; set; }
        public int consid1 { get; set; }
        public DateTime cons_date1 { get; set; }
        public int mediid { get; set; }
        public DateTime medi_date { get; set; }
        public DateTime operation_date { get; set; }
        public int firm { get; set; }
        public int userid { get; set; }
    }

    /// <summary>A discharge sheet with its patient, as sp_DischargeSheetSelectByInvno returns it.</summary>
    public class DischargeSheetSelect_dt : DischargeSheetInsert_dt
    {
        public int hospid { get; set; }
        public string pname { get; set; }
        public string address { get; set; }
        public string sex { get; set; }
        public string bedno { get; set; }
    }

    /// <summary>An admitted patient as sp_SelectExistingInpatient finds it.</summary>
    public class SelectInpatient_dt
    {
        public int ipdno { get; set; }
        public int hospid { get; set; }
        public string pname { get; set; }
        public string address { get; set; }
        public string sex { get; set; }
        public string bedno { get; set; }
        public DateTime ddate { get; set; }
    }

    /// <summary>A discharge (discharge) with its patient, as sp_DischargeReportSelectByDateRange returns it.</summary>
    public class DischargeReport_dt
    {
        /// <summary>
        /// dischargeno is kept as text, not a number, so it keeps any prefix or leading zeros it
        /// was stored with.
        /// </summary>
        public string dischargeno { get; set; }
        public DateTime ddate { get; set; }
        public int ipdno { get; set; }
        public int firm { get; set; }
        public double amount { get; set; }
        public double deposit { get; set; }
        public double paid { get; set; }
        public string discharge_type { get; set; }
        public string pname { get; set; }
        /// <summary>
        /// bs_date is text beside the DateTime ddate, in the same way that ad2bs_dt keeps both
        /// calendars.
        /// </summary>
        public string bs_date { get; set; }
    }

    /// <summary>The number of discharges sp_DischargeReportSelectByDateRange lists (sp_DischargeReportCountByDateRange).</summary>
    public class DischargeReportCount_dt
    {
        public int cnt { get; set; }
    }

    /// <summary>An inpatient administration form as sp_InpatientAdministionFormSelectByDate selects it.</summary>
    public class DischargeReportEntry_dt
    {
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public DateTime ad_admit_date { get; set; }
        public string bs_admit_date { get; set; }
        /// <summary>
        /// discharge_date is the only nullable date in these rows, so an entry whose discharge_date
        /// is NULL holds null here instead of a default date.
        /// </summary>
        public DateTime? discharge_date { get; set; }
        public string bs_discharge_date { get; set; }
        public int ipdno { get; set; }
        public string pname { get; set; }
        public string address { get; set; }
        public string telephone { get; set; }
        public string sex { get; set; }
        public string bedno { get; set; }
        public int age { get; set; }
    }
}
