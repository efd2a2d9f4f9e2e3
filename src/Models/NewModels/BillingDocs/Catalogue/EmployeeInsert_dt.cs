/*
 * Carries one employee record as flat auto-properties: identity and contact strings, integer
 * codes, hour and minute values, payroll and tax flags, four DateTime values and a flag per
 * weekday. It has no logic or validation, so it passes every value on exactly as assigned.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeInsert_dt
    {
        public int emp_code { get; set; }
        public int emptype { get; set; }
        public string employee { get; set; }
        public string address { get; set; }
        public string sex { get; set; }
        public string telephone { get; set; }
        public string mobile { get; set; }
        /// <summary>
        /// Integer codes such as qu_code and dep_code are not checked against any list here, and 0
        /// is the unset value.
        /// </summary>
        public int qu_code { get; set; }
        public int dep_code { get; set; }
        public int desi_code { get; set; }
        public int assign_limit { get; set; }
        /// <summary>
        /// The hour value, the minute value and assignmin are independent ints, as are out_time_hr,
        /// out_time_min and outmin. Nothing derives one from another, so any agreement between them
        /// rests on whoever fills the object.
        /// </summary>
        public int assign_time_hr { get; set; }
        public int assign_time_min { get; set; }
        public int assignmin { get; set; }
        public int out_time_hr { get; set; }
        public int out_time_min { get; set; }
        public int outmin { get; set; }
        public int grace_time { get; set; }
        public int duty_hour { get; set; }
        public bool breakduty { get; set; }
        public bool login { get; set; }
        public int category_id { get; set; }
        /// <summary>
        /// pass_word is a plain string, and this class applies no transformation to it.
        /// </summary>
        public string pass_word { get; set; }
        public string status { get; set; }
        public bool attendence { get; set; }
        /// <summary>
        /// dob is a string rather than a DateTime, so its format is whatever the caller supplies.
        /// </summary>
        public string dob { get; set; }
        public string bankno { get; set; }
        public string pfno { get; set; }
        public bool timeboundry { get; set; }
        public string district { get; set; }
        public float graded { get; set; }
        public int night { get; set; }
        /// <summary>
        /// joindate, valid_date, volunteer_date and permanent_date are non-nullable DateTime
        /// values, so they hold DateTime.MinValue when not set and are never null.
        /// </summary>
        public DateTime joindate { get; set; }
        public bool classified { get; set; }
        public bool cash { get; set; }
        public int firm { get; set; }
        public int job_code { get; set; }
        public int ac_code { get; set; }
        public bool timetable { get; set; }
        public bool l_permanent { get; set; }
        public DateTime valid_date { get; set; }
        public bool posted { get; set; }
        public bool tax { get; set; }
        public int bank_code { get; set; }
        public string branch { get; set; }
        public string cit { get; set; }
        public DateTime volunteer_date { get; set; }
        public DateTime permanent_date { get; set; }
        public string pan { get; set; }
        public int min_duty_min { get; set; }
        public bool citsystem { get; set; }
        public double insurance { get; set; }
        public bool dashainallow { get; set; }
        public int min_att_day { get; set; }
        public bool latemarktotal { get; set; }
        public bool monthlate { get; set; }
        public int annual_leave { get; set; }
        public bool salaryhourly { get; set; }
        public string blood_group { get; set; }
        public string regno { get; set; }
        public string ssfid { get; set; }
        public string email { get; set; }
        /// <summary>
        /// These seven weekday flags are independent, so any combination from none to all can be
        /// stored, and each defaults to false.
        /// </summary>
        public bool sunday_holiday { get; set; }
        public bool monday_holiday { get; set; }
        public bool tuesday_holiday { get; set; }
        public bool wednesday_holiday { get; set; }
        public bool thursday_holiday { get; set; }
        public bool friday_holiday { get; set; }
        public bool saturday_holiday { get; set; }
    }
}
