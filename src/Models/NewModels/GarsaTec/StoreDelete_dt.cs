/*
 * Carries just an int id, which reads 0 when not supplied.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StoreDelete_dt
    {
        public int id
        {
            get;
            set;
        }
    }
}
