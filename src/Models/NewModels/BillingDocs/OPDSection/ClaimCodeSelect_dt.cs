/*
 * Holds a prefix, two int bounds and a bool status, all settable without any checks.
 */
using Belmedor;
using System.Web.Http;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class ClaimCodeSelect_dt
    {
        public int prefix { get; set; }
        public int code_start { get; set; }
        public int code_end { get; set; }
        public bool status { get; set; }

    }
}
