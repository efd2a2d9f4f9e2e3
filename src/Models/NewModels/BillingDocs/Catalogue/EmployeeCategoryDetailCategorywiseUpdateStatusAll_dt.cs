/*
 * Carries a status flag with three integer keys, payroll_type, category and employee_type, which
 * read false and 0 when unset.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeCategoryDetailCategorywiseUpdateStatusAll_dt
    {
        public bool status { get; set; }
        public int payroll_type { get; set; }
        public int category { get; set; }
        public int employee_type { get; set; }
    }
}
