/*
 * Holds four double totals as settable properties, with nothing here tying net to the other three.
 */
using System.Web;


namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ProductWiseSalesSum_dt
    {
        public double sales { get; set; }
        public double salretu { get; set; }
        public double salretuexp { get; set; }
        public double net { get; set; }
    }
}
