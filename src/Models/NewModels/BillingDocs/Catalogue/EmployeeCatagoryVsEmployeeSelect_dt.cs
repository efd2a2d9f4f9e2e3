/*
 * Holds one row that combines emp_code and employee with a payroll_type_id entry's float amount,
 * text settings and flags, plus a ddate and an sn.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public  class EmployeeCatagoryVsEmployeeSelect_dt
    {
        public int sn { get; set; }
        public DateTime ddate { get; set; }
        public int emp_code { get; set; }
        public int category_id { get; set; }
        public int payroll_type_id { get; set; }
        public float amount { get; set; }
        public string based { get; set; }
        public string calculateon { get; set; }
        public bool attendence { get; set; }
        public string shift { get; set; }
        public bool min_hr { get; set; }
        public bool min_day { get; set; }
        public bool status { get; set; }
        public string detail { get; set; }
        public string detail_type { get; set; }
        public string employee { get; set; }
        /// <summary>
        /// categoryid is a separate property from category_id, and nothing here links them, so each
        /// must be set on its own.
        /// </summary>
        public int categoryid { get; set; }
    }
}
