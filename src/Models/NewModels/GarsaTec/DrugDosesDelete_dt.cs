/*
 * Carries a single integer, sn, as its only member; it defaults to zero.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugDosesDelete_dt
    {
        public int sn { get; set; }
    }
}
