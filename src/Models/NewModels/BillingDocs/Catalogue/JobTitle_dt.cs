/*
 * Pairs an integer job_code with a string jobtitle, and holds no logic.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class JobTitle_dt
    {
        public int job_code { get; set; }
        public string jobtitle { get; set; }
    }
}
