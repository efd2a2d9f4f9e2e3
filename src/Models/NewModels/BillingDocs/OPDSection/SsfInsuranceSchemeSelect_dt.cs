/*
 * Holds an int id, a name and one bool flag. Its scheme_id and hib recur in
 * SsfInsuranceSchemeProductSelect_dt.
 */
using Belmedor;
using System.Web.Http;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class SsfInsuranceSchemeSelect_dt
    {
        public int scheme_id { get; set; }
        public string scheme_name { get; set; }
        public bool hib { get; set; }
    }
}
