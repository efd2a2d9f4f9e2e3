/*
 * Carries a single integer, sn, and nothing else; it defaults to zero.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ConfigDelete_dt
    {
        public int sn { get; set; }
    }
}
