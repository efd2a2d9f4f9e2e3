/*
 * Carries one integer, catid, with no other state or behavior.
 */
using System.Data.SqlClient;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class DrugCategorySetupDelete_dt
    {
        public int catid { get; set; }
    }
}
