/*
 * Carries a single integer, compcode, with no other state or behavior.
 */
using System.Data.SqlClient;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class CmpListixDelete_dt
    {
        public int compcode { get; set; }
    }
}
