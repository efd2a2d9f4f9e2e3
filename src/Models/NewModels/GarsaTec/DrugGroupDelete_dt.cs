/*
 * Holds one integer property, zero until set, and no logic.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugGroupDelete_dt
    {
        public int grpid { get; set; }
        
    }

}
