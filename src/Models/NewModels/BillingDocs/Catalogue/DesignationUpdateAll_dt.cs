/*
 * Carries the same four integer keys as DesignationDeleteAll_dt plus the values to write: amount
 * as a double, two strings and two flags.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class DesignationUpdateAll_dt
    {
        public int category { get; set; }
        public int emptype { get; set; }
        public int desigcode { get; set; }
        public int payrolltype { get; set; }
        public double amount { get; set; }
        public string based { get; set; }
        public bool attendance { get; set; }
        public string calculateon { get; set; }
        public bool status { get; set; }
    }
}
