/*
 * Holds a single int claim_code, which reads 0 until it is set.
 */
using Belmedor;
using System.Web.Http;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class ClaimCodeMaxSelect_dt
    {
        public int claim_code { get; set; }
    }
}
