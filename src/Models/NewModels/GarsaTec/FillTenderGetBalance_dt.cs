/*
 * Holds one integer bal, the same field that FillTenderSelect_dt ends with.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class FillTenderGetBalance_dt
    {
        public int bal { get; set; }
    }
}
