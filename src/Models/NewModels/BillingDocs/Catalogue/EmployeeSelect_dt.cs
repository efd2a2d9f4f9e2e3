/*
 * Holds one employee record carrying every EmployeeInsert_dt property except the seven weekday
 * flags. It adds the text columns department, jobtitle, particular and bank_name, plus
 * salary_type, bank_ac, ddate, password and monthlylate. Like the insert class, it has no logic.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeSelect_dt
    {
        public int emp_code { get; set; }
        public int emptype { get; set; }
        public string employee { get; set; }
        public string address { get; set; }
        public string sex { get; set; }
        public string telephone { get; set; }
        public string mobile { get; set; }
        public int qu_code { get; set; }
        public int dep_code { get; set; }
        public int desi_code { get; set; }
        public int assign_limit { get; set; }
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
        public string pass_word { get; set; }
        public string status { get; set; }
        public bool attendence { get; set; }
        public string dob { get; set; }
        public string bankno { get; set; }
        public string pfno { get; set; }
        public bool timeboundry { get; set; }
        public string district { get; set; }
        public float graded { get; set; }
        public int night { get; set; }
        public int category_id { get; set; }
        public bool classified { get; set; }
        /// <summary>
        /// salary_type is a bool, so it can take only two values.
        /// </summary>
        public bool salary_type { get; set; }
        /// <summary>
        /// bank_ac is an int that sits beside the string bankno and the int bank_code, and none of
        /// them is derived from another.
        /// </summary>
        public int bank_ac { get; set; }
        public int job_code { get; set; }
        public int firm { get; set; }
        public bool cash { get; set; }
        public int ac_code { get; set; }
        public bool timetable { get; set; }
        public bool l_permanent { get; set; }
        /// <summary>
        /// valid_date and the other DateTime properties are non-nullable, so they read
        /// DateTime.MinValue when unset.
        /// </summary>
        public DateTime valid_date { get; set; }
        public bool posted { get; set; }
        /// <summary>
        /// ddate is a string here, while the other dates are DateTime values, so it holds text in
        /// whatever format was supplied.
        /// </summary>
        public string ddate { get; set; }
        public DateTime joindate { get; set; }
        /// <summary>
        /// password and pass_word are two distinct properties, so setting one leaves the other
        /// untouched.
        /// </summary>
        public string password { get; set; }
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
        public bool salaryhourly { get; set; }
        public bool dashainallow { get; set; }
        public int min_att_day { get; set; }
        public bool latemarktotal { get; set; }
        public bool monthlate { get; set; }
        /// <summary>
        /// monthlate and monthlylate are likewise separate flags with no link between them.
        /// </summary>
        public bool monthlylate { get; set; }
        public int annual_leave { get; set; }
        public string blood_group { get; set; }
        public string regno { get; set; }
        public string ssfid { get; set; }
        public string email { get; set; }
        /// <summary>
        /// department, jobtitle and bank_name sit beside dep_code, job_code and bank_code, and
        /// nothing here keeps each text in step with its code.
        /// </summary>
        public string department { get; set; }
        public string jobtitle { get; set; }
        public string particular { get; set; }
        public string bank_name { get; set; }
    }
}
