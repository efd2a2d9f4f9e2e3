/*
 * Holds a single integer property, zero until set, and no logic.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class InpatientDelete_dt
    {
        public int ipdno { get; set; }
    }

}
