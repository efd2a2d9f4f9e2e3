/*
 * Holds df_no as a string, which stays null if it is never set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DraftReceiptDelete_dt
    {
        public string df_no { get; set; }
    }
}
