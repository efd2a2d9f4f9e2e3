/*
 * Holds bs_date as a string, so no date parsing or validation happens here.
 */
using System.Data.SqlClient;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class Divisionselectbydate_dt
    {
        public string bs_date { get; set; }
    }
}
