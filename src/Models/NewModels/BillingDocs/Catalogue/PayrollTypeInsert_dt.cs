/*
 * Defines one payroll_type_id entry with detail texts, an integer ac_code, a double rate, an int
 * serial and four independent flags. Nothing here computes or validates any value.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class PayrollTypeInsert_dt
    {
        public int payroll_type_id { get; set; }
        public string detail { get; set; }
        public string detail_type { get; set; }
        public int ac_code { get; set; }
        public bool tax { get; set; }
        public bool gross_salary { get; set; }
        public double rate { get; set; }
        public bool dashain { get; set; }
        public bool employee_taxable { get; set; }
        public int serial { get; set; }
    }
}
