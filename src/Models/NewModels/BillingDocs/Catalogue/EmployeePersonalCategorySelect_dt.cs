/*
 * Mirrors the fields of EmployeePersonalCategoryInsert_dt, but holds amount as a float and adds
 * ddate, category_id, shift, detail and detail_type.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeePersonalCategorySelect_dt
    {
        public int sn { get; set; }
        public DateTime ddate { get; set; }
        public int emp_code { get; set; }
        public int category_id { get; set; }
        public int payroll_type_id { get; set; }
        /// <summary>
        /// As a float, amount keeps roughly seven significant digits, so a double narrowed into it
        /// may round.
        /// </summary>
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
    }
}
