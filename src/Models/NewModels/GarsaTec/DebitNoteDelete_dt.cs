/*
 * Holds dr_no as a string, which is null when unset, unlike the integer keys elsewhere.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DebitNoteDelete_dt
    {
        public string dr_no { get; set; }
    }
}
