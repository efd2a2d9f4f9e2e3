/*
 * Carries four integer keys, category_id, emptype_id, emptype and desi_code, with no text.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeCategoryInsert_dt
    {
        public int category_id { get; set; }
        public int emptype_id { get; set; }
        public int emptype { get; set; }
        public int desi_code { get; set; }
    }
}
