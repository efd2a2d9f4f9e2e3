/*
 * Carries a single integer sn, which is 0 unless it is set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeCategoryDetailIndividualDelete_dt
    {
        public int sn { get; set; }
    }
}
