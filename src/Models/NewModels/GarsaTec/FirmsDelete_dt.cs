/*
 * Carries one integer property that reads zero until it is assigned.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class FirmsDelete_dt
    {
        public int firm { get; set; }
       
    }

}
