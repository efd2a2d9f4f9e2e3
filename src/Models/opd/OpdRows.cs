/*
 * Carries the data of outpatient billing and online appointments: pending bill lines and their
 * totals, a full bill, its invoice number and the posting of its lines, appointment requests with
 * their rescheduling and prescription, report templates, services and test reports. None of the
 * classes holds logic; each is a set of public get/set properties, so every value is whatever its
 * caller puts there, and value-type fields left unset keep their defaults (0, false,
 * DateTime.MinValue). Several names recur across classes (sn, inv_no, servid, hospid, userid,
 * ddate), and the System import serves only DateTime.
 */
using System;

namespace belmedor.api.Belmedor.Models.opd
{
    /// <summary>
    /// A pending OPD bill line (tmpopdrec) as sp_tmpOpdRecInsert takes it, one property per
    /// parameter; api/OPDBillTemp reads sp_tmpOpdRecMax's rows into it.
    /// </summary>
    public class temp_opdbillselect
    {
        /// <summary>
        /// Like every int and decimal in this class, sn is 0 until a caller sets it; no field is
        /// nullable, so an absent value and a real zero look the same.
        /// </summary>
        public int sn { get; set; }
        public int servid { get; set; }
        public int grpid { get; set; }
        public int disc_code { get; set; }
        public int plid { get; set; }
        public string servname { get; set; }
        public int qty { get; set; }
        /// <summary>
        /// The money fields are decimal, so cents stay exact in base ten; the class computes
        /// nothing, so any relation between amount, disc_amt and net is up to whoever fills it.
        /// </summary>
        public decimal rate { get; set; }
        public decimal disc { get; set; }
        public decimal amount { get; set; }
        public decimal disc_amt { get; set; }
        public decimal net { get; set; }
        public bool panel { get; set; }
        public bool formatted { get; set; }
        public int lines { get; set; }
        public decimal dueamt { get; set; }
        public decimal process { get; set; }
        public string type { get; set; }
        public int serial { get; set; }
        public decimal vatamt { get; set; }
        public decimal vat { get; set; }
        public decimal cost { get; set; }
        /// <summary>
        /// ddate cannot be null; a line created without it holds DateTime.MinValue.
        /// </summary>
        public DateTime ddate { get; set; }
        public bool done { get; set; }
        public string roomno { get; set; }
        public int userid { get; set; }
    }

    /// <summary>The totals of a user's pending OPD bill lines as sp_tmpopdrecSum returns them.</summary>
    public class temp_opdbillsum
    {
        /// <summary>
        /// All five totals are decimal; vatamt and VatAmt1 are separate properties, not one name in
        /// two cases, since C# names are case-sensitive.
        /// </summary>
        public decimal TAMOUNT { get; set; }
        public decimal TDISCOUNT { get; set; }
        public decimal duemat { get; set; }
        public decimal vatamt { get; set; }
        public decimal VatAmt1 { get; set; }
    }

    /// <summary>
    /// An online appointment request as sp_online_appointment_requestById returns it: the request
    /// with its number, the patient and the doctor.
    /// </summary>
    public class OnlineAppointmentRequestList : OnlineAppointmentRequest
    {
        public int sn { get; set; }
        public string fullname { get; set; }
        public string address { get; set; }
        public string mobile { get; set; }
        public string telephone { get; set; }
        public string email { get; set; }
        public string referer { get; set; }
        public string doctor_email { get; set; }
        /// <summary>
        /// appointment_time is text, so no time format is enforced; OnlineAppointmentRequestUpdate
        /// likewise keeps its time as a string beside a DateTime date.
        /// </summary>
        public string appointment_time { get; set; }
    }

    /// <summary>A new date and time for an online appointment request (sp_online_appointment_requestUpdate).</summary>
    public class OnlineAppointmentRequestUpdate
    {
        /// <summary>
        /// sn is the only field that picks out the request; the other three carry the new values.
        /// </summary>
        public int sn { get; set; }
        /// <summary>
        /// A non-nullable DateTime: an update built without a date carries DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime request_appointment_date { get; set; }
        public string request_appointment_time { get; set; }
        public string remarks { get; set; }
    }

    /// <summary>The doctor's prescription for an online appointment request (sp_online_appointment_request_presecription).</summary>
    public class OnlinePrescription_dto
    {
        public int sn { get; set; }
        public string presecription { get; set; }
    }

    /// <summary>An OPD bill as sp_OpdbillAllInsert takes it, one property per parameter.</summary>
    public class opbill_dt
    {
        /// <summary>
        /// ddate, collection_date and report_date are non-nullable, so any left unset hold
        /// DateTime.MinValue rather than nothing.
        /// </summary>
        public DateTime ddate { get; set; }
        public int Hospid { get; set; }
        public int IPDNO { get; set; }
        public int Ac_code { get; set; }
        public int Refid { get; set; }
        public int Firm { get; set; }
        public int Userid { get; set; }
        /// <summary>
        /// Amount through Due are decimal, so money keeps exact base-ten cents; no field here
        /// enforces any sum between them.
        /// </summary>
        public decimal Amount { get; set; }
        public decimal Discount { get; set; }
        public decimal Vat { get; set; }
        public decimal Paid { get; set; }
        public decimal Advance { get; set; }
        public decimal Tender { get; set; }
        public decimal Due { get; set; }
        /// <summary>
        /// Ageday is the only double, binary floating point, so unlike the money fields it can't
        /// hold every decimal fraction exactly.
        /// </summary>
        public double Ageday { get; set; }
        public bool Member { get; set; }
        public bool Posted { get; set; }
        public string BillTime { get; set; }
        public string BillMode { get; set; }
        public string P_Type { get; set; }
        public string Remarks { get; set; }
        public string Contact { get; set; }
        public string Inv_no { get; set; }
        public string Fy { get; set; }
        /// <summary>
        /// Canceled, Posted, PostLedger, IPD and the other flags default to false, so a bill built
        /// without them reads as neither canceled nor posted.
        /// </summary>
        public bool Canceled { get; set; }
        public bool PostLedger { get; set; }
        public bool IPD { get; set; }
        public string bedno { get; set; }
        public string labno { get; set; }
        public int grpid { get; set; }
        public int scheme { get; set; }
        public string clinical { get; set; }
        public bool er { get; set; }
        public DateTime collection_date { get; set; }
        public DateTime report_date { get; set; }
        public int technician { get; set; }
        public int pathologist { get; set; }
        public string appointment_id { get; set; }
        public string RegType { get; set; }
        public string MartialStatus { get; set; }
        public string Occupation { get; set; }
        public bool reg { get; set; }
        public string email { get; set; }
        public int consid { get; set; }
        public bool FOREIGNER { get; set; }
        public string appby { get; set; }
        public string telno { get; set; }
        public string reqby { get; set; }
        public string organization { get; set; }
        public int dpid { get; set; }
        public decimal xchange { get; set; }
        public string foreign_currenty { get; set; }
        public decimal foreign_amount { get; set; }
        public decimal foreign_discount { get; set; }
        public decimal foreign_vat { get; set; }
        public string barcode { get; set; }
        public string prev_inv_no { get; set; }
        public bool refund { get; set; }
        public int service_type_id { get; set; }
        public int freehealth_id { get; set; }
        public string salestype { get; set; }
        public decimal roundoff { get; set; }
        public int dailynumber { get; set; }
        public string pf { get; set; }
        public string speciality { get; set; }
        public string patienttype { get; set; }
        public string mrlocation { get; set; }
        public string patient_category { get; set; }
        public bool Insurance { get; set; }
        public bool night { get; set; }
        public string patient_type { get; set; }
        public int claim_code { get; set; }
        public string branch_center { get; set; }
        public int return_id { get; set; }
        public bool ssf { get; set; }
        public int ssf_scheme_id { get; set; }
        public decimal ssf_pc { get; set; }
        public decimal insurance_amount { get; set; }
        /// <summary>
        /// From here to gForeingExchange the names and types match opdrecAuto_dt's, as do ddate and
        /// refund, and Inv_no, Hospid and Firm apart from case; Userid is int here but int? there,
        /// so a change to one class should be mirrored on the other.
        /// </summary>
        public string PRODUCT_DISCOUNT { get; set; }
        public decimal etdisc { get; set; }
        public decimal ndisc { get; set; }
        public decimal nvat { get; set; }
        public int sn { get; set; }
        public bool IPDBillSave { get; set; }
        public decimal x_rate { get; set; }
        /// <summary>
        /// The g fields are strings, not bools, so whatever text marks them on or off is set by the
        /// caller and not checked here.
        /// </summary>
        public string gTaxOnDiscount { get; set; }
        public string gSampleCollect { get; set; }
        public string gForeingExchange { get; set; }
        public string R_no { get; set; }
        public decimal receipt_amount { get; set; }
        public int SerialNo { get; set; }
        public decimal rebate { get; set; }
        public int minday { get; set; }
        public string sex { get; set; }
    }

    /// <summary>The next OPD invoice number of a firm (sp_opdbillinvoice).</summary>
    public class OpdInvoiceNumber
    {
        /// <summary>
        /// The invoice number is held as text, so any leading zeros or separators in it are kept as
        /// given.
        /// </summary>
        public string inv_no { get; set; }
    }

    /// <summary>The posting of a bill's pending lines to opdrec, as sp_OPDRecPostAuto takes it.</summary>
    public class opdrecAuto_dt
    {
        public string inv_no { get; set; }
        public string PRODUCT_DISCOUNT { get; set; }
        public int hospid { get; set; }
        public int firm { get; set; }
        public decimal etdisc { get; set; }
        public decimal ndisc { get; set; }
        public decimal nvat { get; set; }
        public int sn { get; set; }
        public DateTime ddate { get; set; }
        public bool IPDBillSave { get; set; }
        public decimal x_rate { get; set; }
        public bool refund { get; set; }
        public string gTaxOnDiscount { get; set; }
        public string gSampleCollect { get; set; }
        public string gForeingExchange { get; set; }
        /// <summary>
        /// userid is int? here, unlike opbill_dt's int Userid: null means no user was given, and
        /// copying this field into Userid needs a value or a default.
        /// </summary>
        public int? userid { get; set; }
    }

    /// <summary>A report template (sp_ReportTemplateSelect, sp_ReportTemplateInsertUpdate).</summary>
    public class ReportTemplate
    {
        public int sn { get; set; }
        public string template_name { get; set; }
        /// <summary>
        /// The template body is a single unbounded string; nothing here limits or parses it.
        /// </summary>
        public string template { get; set; }
    }

    /// <summary>The seats of a doctor's appointment time on a day (sp_RequestAppointmentSeats).</summary>
    public class RequestSeats
    {
        public int seats { get; set; }
    }

    /// <summary>A service as sp_serviceselectbyid returns it.</summary>
    public class Services
    {
        public int servid { get; set; }
        public string servname { get; set; }
        public int grpid { get; set; }
        public decimal rate { get; set; }
        /// <summary>
        /// rate and vat are separate decimals; this class doesn't apply one to the other.
        /// </summary>
        public decimal vat { get; set; }
    }

    /// <summary>A reported test (TestReporting) as sp_TestReportingSelect and its by-id and by-date forms return it.</summary>
    public class TestReporting
    {
        public int sn { get; set; }
        public DateTime ddate { get; set; }
        public string inv_no { get; set; }
        public int servid { get; set; }
        public string report { get; set; }
        public bool complete { get; set; }
    }

    /// <summary>An invoice of a service group with tests to report (sp_TestReportInvoiceList).</summary>
    public class TestReportInvoiceList
    {
        public string inv_no { get; set; }
        public DateTime ddate { get; set; }
        public int hospid { get; set; }
        public string pname { get; set; }
    }

    /// <summary>
    /// The report of a billed service (a row of TestReporting) as sp_TestReportingInsertUpdate
    /// takes it: sn 0 inserts, another sn updates that row.
    /// </summary>
    public class ServiceReporting
    {
        /// <summary>
        /// sn defaults to 0, so an object built without setting it falls on the insert side of the
        /// rule above; set sn to an existing row's number to update that row.
        /// </summary>
        public int sn { get; set; }
        public DateTime ddate { get; set; }
        public string inv_no { get; set; }
        public int servid { get; set; }
        public string report { get; set; }
        /// <summary>
        /// These are TestReporting's fields minus complete, plus userid, so this class can't carry
        /// a report's complete flag.
        /// </summary>
        public int userid { get; set; }
    }
}
