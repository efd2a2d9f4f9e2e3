/*
 * Has every property of PayrollTypeInsert_dt plus one more flag, employee_accode, which is a bool
 * even though the related ac_code is an integer. Unset flags read false and unset numbers read 0.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class PayrollTypeSelect_dt
    {
        public int payroll_type_id { get; set; }
        public string detail { get; set; }
        public string detail_type { get; set; }
        public int ac_code { get; set; }
        public bool tax { get; set; }
        public bool gross_salary { get; set; }
        public double rate { get; set; }
        public bool employee_accode { get; set; }
        public bool dashain { get; set; }
        public bool employee_taxable { get; set; }
        public int serial { get; set; }
    }
}
