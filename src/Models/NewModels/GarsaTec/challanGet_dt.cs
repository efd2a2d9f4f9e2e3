/*
 * Holds one integer quantity, which reads as zero when never set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class challanGet_dt
    {
        public int quantity { get; set; }

    }
}
