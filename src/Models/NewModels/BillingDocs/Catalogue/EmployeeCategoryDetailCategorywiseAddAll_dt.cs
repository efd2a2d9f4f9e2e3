/*
 * Carries emptype_id and emptype as integers, with payroll_type_id, a double amount, three strings
 * (based, calculation, shift) and two flags; nothing is validated or computed.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeCategoryDetailCategorywiseAddAll_dt
    {
        public int emptype_id { get; set; }
        public int emptype { get; set; }
        public int payroll_type_id { get; set; }
        public double amount { get; set; }
        public string based { get; set; }
        public bool attendence { get; set; }
        public string calculation { get; set; }
        public string shift { get; set; }
        public bool min_hr { get; set; }
    }
}
