/*
 * Holds desi_code and designation together with three double values, ot, late and night, which
 * each default to 0.0.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class Designation_dt
    {
        public int desi_code { get; set; }
        public string designation { get; set; }
        public double ot { get; set; }
        public double late { get; set; }
        public double night { get; set; }
    }
}
