/*
 * Holds sn, category_id and payroll_type_id with a float amount and its text and flag settings. sn
 * is an ordinary settable int, so nothing in this class generates it.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeCategoryDetailIndividualInsert_dt
    {
        public int sn { get; set; }
        public int category_id { get; set; }
        public int payroll_type_id { get; set; }
        public float amount { get; set; }
        public string based { get; set; }
        public bool attendence { get; set; }
        public string calculateon { get; set; }
        public string shift { get; set; }
        public bool min_hr { get; set; }
    }
}
