/*
 * Holds one string named value, which is null when left unset.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ac_code_selectbyitem_dt
    {
        public string value { get; set; }
    }
}
