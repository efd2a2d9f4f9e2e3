/*
 * Carries one integer, genid, with no other state or behavior.
 */
using System.Data.SqlClient;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class GenixDelete_dt
    {
        public int genid { get; set; }
    }
}
