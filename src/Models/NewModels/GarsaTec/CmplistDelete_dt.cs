/*
 * Plain data holder whose only member is the integer compcode, defaulting to zero.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CmplistDelete_dt
    {
        public int compcode { get; set; }
    }
}
