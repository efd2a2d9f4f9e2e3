/*
 * Holds one drug row; s_price is a float, so 0.1 is kept as about 0.100000001.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class DrugListSelect_dt
    {
        public string genericname { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public string unit { get; set; }
        public float s_price { get; set; }
        public int qty { get; set; }
    }
}
