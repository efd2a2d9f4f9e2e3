/*
 * Pairs an integer emptype with its string typedetail, and holds no logic.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeType_dt
    {
        public int emptype { get; set; }
        public string typedetail { get; set; }
    }
}
