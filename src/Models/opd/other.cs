/*
 * Plain data shapes for the opd-appointment region: counts, department schedule settings,
 * appointment requests and confirmations, calendar days, chat messages, hospitals, patient members
 * and request files. None of these types holds behavior or validation attributes, so any checks on
 * these values happen wherever they are bound or consumed. Value-typed properties (int, bool,
 * double, DateTime) fall back to their defaults when a value is absent, while the Nullable
 * properties on Member can stay null. Dates are DateTime, but times of day are kept as free-form
 * strings throughout.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;


namespace belmedor.api.Belmedor.Models.opd
{
    #region opd-appointment
    public class AllReportCount_dt
    {
        public int sn { get; set; }
        public string ty { get; set; }
        public int PatientCount { get; set; }
    }

    public class AppointmentDepart_dt
    {
        public int hospital_code { get; set; }

        public int grpid { get; set; }
   
        public string groupname { get; set; }
        /// <summary>
        /// Seven independent flags, each false unless set; nothing here ties them together or
        /// requires any of them to be true.
        /// </summary>
        public bool su { get; set; }
        public bool mo { get; set; }
        public bool tu { get; set; }
        public bool we { get; set; }
        public bool th { get; set; }
        public bool fr { get; set; }
        public bool sa { get; set; }
        /// <summary>
        /// Kept as a string, so no format or range check applies to it here.
        /// </summary>
        public string appointment_endtime { get; set; }
        /// <summary>
        /// Both rates are double, so fractional amounts may not be stored exactly in binary, and no
        /// relation between the two is enforced.
        /// </summary>
        public double new_rate { get; set; }
        public double old_rate { get; set; }
    }

    public class Appointment_RequestConfirm
    {
       public int sn { get; set; }
       /// <summary>
       /// The confirmed slot is split: the date is a DateTime and the time is a string, so
       /// combining them is left to the consumer.
       /// </summary>
       public System.DateTime appointment_date { get; set; }
        public string appointment_time { get; set; }
       public string remarks { get; set; }
    }

    public class CalenarAppointment_dt
    {
        /// <summary>
        /// ad_date is a DateTime while bs_date is a plain string; no conversion between the two
        /// happens in this type.
        /// </summary>
        public System.DateTime ad_date { get; set; }
        public string bs_date { get; set; }
        public string weekdays { get; set; }
        public bool holiday_fl { get; set; }
    }

    public class chat_message
    {
        public int id { get; set; }
        public System.DateTime ddate { get; set; }
        public int userid { get; set; }
        public int doc_id { get; set; }
        public string chat_msg { get; set; }
        public string username { get; set; }
        public string doctor_name { get; set; }
        /// <summary>
        /// Each message carries both ids, both display names and this flag; they default to 0, null
        /// and false when fields are absent.
        /// </summary>
        public bool doc_chat { get; set; }
    }
    

    public class follwoup_dt
    {
        public int sn { get; set; }



        /// <summary>
        /// Holds only two ints; both default to 0 when not supplied, which cannot be told apart
        /// from an explicit 0.
        /// </summary>
        public int followup_id { get; set; }


    }

    public class hospitallist_dt
    {
        public int hospital_code { get; set; }
        public string hospital_name { get; set; }
        public string hospital_address { get; set; }
        public string hospital_telephone { get; set; }
        public string hospital_email { get; set; }


    }

    public class MemberId
    {
        public int hospid { get; set; }

    }

    public class Member
    {
        /// <summary>
        /// Most fields are Nullable, so an absent value stays null and can be told apart from 0 or
        /// false; hospid is the exception and defaults to 0.
        /// </summary>
        public Nullable<System.DateTime> ddate { get; set; }
        public Nullable<int> orgid { get; set; }
        public int hospid { get; set; }
        public Nullable<int> dptid { get; set; }
        public string pname { get; set; }
        public string contact { get; set; }
        public string address { get; set; }
        public string sex { get; set; }
        public string relation { get; set; }
        public string telephone { get; set; }
        public Nullable<System.DateTime> exp_date { get; set; }
        public Nullable<bool> credit { get; set; }
        public Nullable<bool> locked { get; set; }
        public Nullable<bool> withheld { get; set; }
        public Nullable<decimal> crlimit { get; set; }
        public string p_type { get; set; }
        public string m_type { get; set; }
        public Nullable<int> pid { get; set; }
        public Nullable<System.DateTime> dob { get; set; }
        public string remarks { get; set; }
        public Nullable<bool> member { get; set; }
        public Nullable<int> firm { get; set; }
        public Nullable<int> ac_code { get; set; }
        public string payfrom { get; set; }
        public string martialstatus { get; set; }
        public string occupation { get; set; }
        public string email { get; set; }
        /// <summary>
        /// A byte limits this id to 0 through 255.
        /// </summary>
        public Nullable<byte> dis_id { get; set; }
        public string regno { get; set; }
        public Nullable<int> discount_id { get; set; }
        public Nullable<int> nagar_vdc_id { get; set; }
        public Nullable<int> ethinic_code { get; set; }
        public string wardno { get; set; }
        public Nullable<int> member_name_id { get; set; }
        public Nullable<int> army_type_id { get; set; }
        public Nullable<int> rank_id { get; set; }
        public Nullable<int> pension_id { get; set; }
        public Nullable<int> units_id { get; set; }
        public Nullable<int> relation_id { get; set; }
        public string soilder { get; set; }
        public Nullable<System.DateTime> date_discharge { get; set; }
        public Nullable<System.DateTime> enlisted_date { get; set; }
        public string policyid { get; set; }
        public string patient_type { get; set; }
        public string ref_code { get; set; }
        public Nullable<int> claim_code { get; set; }

        public string discount_name { get; set; }

        public string district { get; set; }

        public string nagar_vdc { get; set; }
        public string ethinics { get; set; }

        /// <summary>
        /// Age and bs_date are strings and are not computed from dob in this type.
        /// </summary>
        public string Age { get; set; }

        public string bs_date { get; set; }





    }

    public class OnlineAppointment
    {
        public int hospital_code { get; set; }
        public System.DateTime appointment_date { get; set; }
        public string appointment_time { get; set; }
        public string pname { get; set; }
        public string address { get; set; }
        public string mobile { get; set; }
        /// <summary>
        /// Non-nullable: age, refid, dp_id and hospid default to 0 and old to false when omitted,
        /// unlike the matching Nullable fields on Member.
        /// </summary>
        public int age { get; set; }
        public string sex { get; set; }
        public int refid { get; set; }
        public int dp_id { get; set; }
        public string remarks { get; set; }
        public string email { get; set; }
        public double rate { get; set; }
        public string trace_id { get; set; }
        public bool old { get; set; }
        public int hospid { get; set; }

    }


    public class OnlineAppointmentRequest
    {
        public System.DateTime request_appointment_date { get; set; }
       public string request_appointment_time { get; set; }

        public int userid { get; set; }

        public int refid { get; set; }

        public string remarks { get; set; }
        public double rate { get; set; }

        public string merchant_code { get; set; }
        
        /// <summary>
        /// Each of these bool flags defaults to false when omitted, so an unset flag reads the same
        /// as an explicit false.
        /// </summary>
        public bool fever { get; set; }

        public bool cough { get; set; }

        public bool breath { get; set; }

        public bool tiredness { get; set; }

        public bool sore_throat { get; set; }

        public bool bodyache { get; set; }

        public bool chest_pain { get; set; }

        public bool diarrhea { get; set; }

        public bool heart { get; set; }

        public bool high_bp { get; set; }

        public bool diabeties { get; set; }

        public bool copd { get; set; }

        public bool  transplant { get; set; }

        public bool cancer { get; set; }

        public bool recent_travel { get; set; }

        public bool covid { get; set; }

        public string communication_medium { get; set; }

        public string communication_medium_id { get; set; }

        /// <summary>
        /// An int with no range constraint here; zero or negative values are not rejected by this
        /// type.
        /// </summary>
        public int seats { get; set; }
        public bool followup { get; set; }


    }

    public class OnlineAppointmentRequestFileDto
    {
        public int id { get; set; }
        public DateTime ddate { get; set; }
        public string filenames { get; set; }
        public string extension { get; set; }
        public int userid { get; set; }
        public int sn { get; set; }
        /// <summary>
        /// published defaults to false; filenames and extension are separate strings with no check
        /// that they agree.
        /// </summary>
        public bool published { get; set; }
      
}
    #endregion


}
