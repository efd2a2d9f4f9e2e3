/*
 * Data shapes for an online appointment flow. Hospitals, specialities and doctors are listed, and
 * each doctor lists its appointment times. Booked appointments are passed as
 * OnlineAppointmentList, either directly or wrapped in appointment_data. OnlineAppointmentListdt
 * has the same members as OnlineAppointmentList.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;
namespace belmedor.api.Belmedor.Models.eSewa
{
    public class DoctorList
    {
        public int hospital_code { get; set; }
        public int refid { get; set; }
        public int sp_id { get; set; }
        public string referer { get; set; }
        public string qualification { get; set; }
        public string reg_no { get; set; }
        public double rate { get; set; }
        public string image { get; set; }
        /// <summary>
        /// apptime is null until assigned, so a doctor with no times may arrive with null rather
        /// than an empty list. Each AppTime carries its own ref_id, and nothing here forces it to
        /// equal refid.
        /// </summary>
        public List<AppTime> apptime { get; set; }
    }

    public class AppTime
    {
        public int ref_id { get; set; }
        /// <summary>
        /// app_time is a plain string, not a DateTime, so its format is whatever the producer
        /// writes.
        /// </summary>
        public string app_time { get; set; }

    }

    public class HospitalList
    {
        public int hospital_code { get; set; }
        public string hospital_name { get; set; }
        public string hospital_address { get; set; }
        public string hospital_telephone { get; set; }
        public string hospital_mobile { get; set; }
        public string hospital_email { get; set; }
        public string merchant_code { get; set; }
        public string logo { get; set; }
    }
    /// <summary>
    /// Wraps a single appointment under the property name appointment. Callers that expect the bare
    /// OnlineAppointmentList shape must unwrap it first.
    /// </summary>
    public class appointment_data
    {
        public OnlineAppointmentList appointment { get; set; }

    }
    public class OnlineAppointmentListdt
    {
        public int sn { get; set; }
        /// <summary>
        /// hospital_code is a string here but an int in DoctorList, HospitalList and
        /// SpecialityList. Matching an appointment to a hospital needs a conversion.
        /// </summary>
        public string hospital_code { get; set; }
        public string pname { get; set; }
        public int refid { get; set; }
        /// <summary>
        /// amount is a double, not a decimal, so fractional amounts may carry binary rounding.
        /// </summary>
        public double amount { get; set; }
        public string trace_id { get; set; }
        public bool success { get; set; }

    }
    public class OnlineAppointmentList
    {
        public int sn { get; set; }
        public string hospital_code { get; set; }
        public string pname { get; set; }
        public int refid { get; set; }
        public double amount { get; set; }
        public string trace_id { get; set; }
        public bool success { get; set; }

    }

    public class SpecialityList
    {
        public int hospital_code { get; set; }
        public int sp_id { get; set; }
        public string detail { get; set; }
    }

}
