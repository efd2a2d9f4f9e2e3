/*
 * Behaviourless holder of two int ids, a name, a double and three bool flags. Its scheme_id and
 * hib match the names in SsfInsuranceSchemeSelect_dt.
 */
using Belmedor;
using System.Web.Http;
using System.Data.SqlClient;
using Dapper;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class SsfInsuranceSchemeProductSelect_dt
    {
        public int product_id { get; set; }
        public int scheme_id { get; set; }
        public string scheme_product_name { get; set; }
        public bool ipd { get; set; }
        public double ssf_pc { get; set; }
        public bool status { get; set; }
        public bool hib { get; set; }
    }
}
