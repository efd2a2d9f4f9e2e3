/*
 * Carries one integer, code, as its sole member; it defaults to zero.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CsPartyDelete_dt
    {
        public int code { get; set; }
    }
}
