/*
 * Holds one integer property with no behavior; it defaults to zero.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class IcdCodeGroupDelete_dt
    {
        public int icdgroup { get; set; }
      
    }

}
