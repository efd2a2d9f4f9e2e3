/*
 * Holds the same four integer keys as EmployeeCategoryInsert_dt alongside three strings, category,
 * employee_type and designation. Each key and its string are set separately.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeCategoryList_dt
    {
        public int category_id { get; set; }
        public int emptype_id { get; set; }
        public int emptype { get; set; }
        public int desi_code { get; set; }
        public string category { get; set; }
        public string employee_type { get; set; }
        public string designation { get; set; }
    }
}
