/*
 * Wraps the single string r_no, which stays null unless set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CashReceiptDelete_dt
    {
        public string r_no { get; set; }
    }
}
