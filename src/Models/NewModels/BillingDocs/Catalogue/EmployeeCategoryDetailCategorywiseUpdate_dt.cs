/*
 * Matches the first seven properties of EmployeeCategoryDetailCategorywiseAddAll_dt, including the
 * double amount, but replaces shift and min_hr with a status flag.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeCategoryDetailCategorywiseUpdate_dt
    {
        public int emptype_id { get; set; }
        public int emptype { get; set; }
        public int payroll_type_id { get; set; }
        public double amount { get; set; }
        public string based { get; set; }
        public bool attendence { get; set; }
        public string calculation { get; set; }
        public bool status { get; set; }
    }
}
