/*
 * Carries only sn, an int that is 0 when not supplied.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SalesTemplateNameDelete_dt
    {
        public int sn
        {
            get;
            set;
        }
    }
}
