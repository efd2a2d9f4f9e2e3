/*
 * Repeats the thirteen fields of FillTenderSelect_dt in the same order and adds userid, login_id
 * and session_id, as FillTenderInsert_dt does. Because the two types are separate, a field added
 * to one is not picked up by the other.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class FillTenderUpdateEach_dt
    {
        public int sn { get; set; }
        public int md_code { get; set; }
        public string particular { get; set; }
        public string pack { get; set; }
        public float rate { get; set; }
        public int qty { get; set; }
        public float amount { get; set; }
        public int onminq { get; set; }
        public int bonus { get; set; }
        public float netrate { get; set; }
        public float s_price { get; set; }
        public float mrp { get; set; }
        public int bal { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
