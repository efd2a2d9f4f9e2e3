/*
 * Carries a single integer sn, which is 0 when left unset.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeePersonalCategoryDelete_dt
    {
        public int sn { get; set; }
    }
}
