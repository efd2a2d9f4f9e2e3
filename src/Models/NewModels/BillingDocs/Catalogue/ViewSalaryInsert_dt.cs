/*
 * Carries four integers, days, userid, login_id and session_id, with no check on their range or
 * sign.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class ViewSalaryInsert_dt
    {
        public int days { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }

}
