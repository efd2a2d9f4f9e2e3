/*
 * Carries one string, dr_no, which is null unless a caller sets it.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrnoteDelete_dt
    {
        public string dr_no { get; set; }
    }
}
