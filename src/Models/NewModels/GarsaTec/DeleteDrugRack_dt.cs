/*
 * Holds the integer id that DrugrackSelect_dt also carries alongside its rack fields.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DeleteDrugRack_dt
    {
        public int id { get; set; }
    }
}
