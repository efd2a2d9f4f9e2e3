/*
 * Carries one string, cr_no, which is null unless a caller sets it.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CreditNoteDelete_dt
    {
        public string cr_no { get; set; }
    }
}
