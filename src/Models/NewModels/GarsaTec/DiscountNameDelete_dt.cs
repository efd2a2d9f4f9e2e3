/*
 * Holds a single integer, discount_id, which defaults to zero when unset.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DiscountNameDelete_dt
    {
        public int discount_id { get; set; }
    }
}
