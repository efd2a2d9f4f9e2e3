/*
 * Holds one double amount, which reads 0 until it is set.
 */
using Belmedor;
using System.Web.Http;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class GenralBillingDue_dt
    {
        public double due { get; set; }
    }
}
