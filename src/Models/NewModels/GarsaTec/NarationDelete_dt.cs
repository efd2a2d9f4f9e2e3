/*
 * Holds a single integer, sn, as a settable property without logic.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class NarationDelete_dt
    {
        public int sn { get; set; }
    }

}
