/*
 * Carries a status flag with the same four integer keys as DesignationDeleteAll_dt, each of which
 * is 0 unless set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class UpdateStatusAll_dt
    {
        public bool status { get; set; }
        public int category { get; set; }
        public int emptype { get; set; }
        public int desigcode { get; set; }
        public int payrolltype { get; set; }
    }
}
