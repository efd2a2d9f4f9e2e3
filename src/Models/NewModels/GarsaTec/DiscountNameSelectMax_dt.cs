/*
 * Holds one integer, newcode, and nothing else; it defaults to zero.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DiscountNameSelectMax_dt
    {
        public int newcode { get; set; }
    }
}
