/*
 * Holds only three integer keys, emptype_id, emptype and payroll_type_id, and each is 0 until set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeCategoryDetailCategorywiseDelete_dt
    {
        public int emptype_id { get; set; }
        public int emptype { get; set; }
        public int payroll_type_id { get; set; }
    }
}
