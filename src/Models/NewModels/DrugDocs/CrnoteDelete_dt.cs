/*
 * Carries one integer, cr_no, which is zero until set; no behavior.
 */
using System.Data.SqlClient;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class CrnoteDelete_dt
    {
        public int cr_no { get; set; }
    }
}
