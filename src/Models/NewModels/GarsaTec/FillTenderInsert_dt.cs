/*
 * Carries md_code, qty and a single-precision rate, plus userid, login_id and session_id, the
 * three integers the PlaceOrder types also carry.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class FillTenderInsert_dt
    {
        public int md_code { get; set; }
        public int qty { get; set; }
        public float rate { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
