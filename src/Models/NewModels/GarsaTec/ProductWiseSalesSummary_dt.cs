/*
 * Pairs compcode and compname with the same four double totals as ProductWiseSalesSum_dt; the two
 * types share no base, so a change to one doesn't carry to the other.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ProductWiseSalesSummary_dt
    {
        public int compcode { get; set; }
        public string compname { get; set; }
        public double sales { get; set; }
        public double salretu { get; set; }
        public double salretuexp { get; set; }
        public double net { get; set; }
    }
}
