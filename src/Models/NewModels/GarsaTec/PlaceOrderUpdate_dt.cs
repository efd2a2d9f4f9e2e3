/*
 * Holds a full order line, sn through remarks, plus the three integer ids. Its text field is named
 * remarks, whereas PlaceOrderInsert_dt names it remark, so each must be matched separately.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class PlaceOrderUpdate_dt
    {
        public int sn { get; set; }
        public int md_code { get; set; }
        public string particular { get; set; }
        public string pack { get; set; }
        public int qty { get; set; }
        public float rate { get; set; }
        public int limit { get; set; }
        public string remarks { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
