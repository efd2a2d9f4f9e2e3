/*
 * Pairs an integer emptype_id with a string emptype, and holds no logic.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class Category_dt
    {
        public int emptype_id { get; set; }
        public string emptype { get; set; }
    }
}
