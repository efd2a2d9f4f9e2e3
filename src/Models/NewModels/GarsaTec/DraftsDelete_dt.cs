/*
 * Carries one string, df_no, which is null unless a caller sets it.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DraftsDelete_dt
    {
        public string df_no { get; set; }
    }
}
