/*
 * Holds an emp_code with payroll_type_id, a double amount, two strings and four flags. sn is
 * settable here, and no value is computed.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeePersonalCategoryInsert_dt
    {
        public int sn { get; set; }
        public int emp_code { get; set; }
        public int payroll_type_id { get; set; }
        public double amount { get; set; }
        public string based { get; set; }
        public bool attendence { get; set; }
        public string calculateon { get; set; }
        public bool min_hr { get; set; }
        public bool min_day { get; set; }
        public bool status { get; set; }
    }
}
