/*
 * Groups four integer keys, category, emptype, desigcode and payrolltype, into one record, and any
 * key left unset stays 0.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class DesignationDeleteAll_dt
    {
        public int category { get; set; }
        public int emptype { get; set; }
        public int desigcode { get; set; }
        public int payrolltype { get; set; }
    }
}
