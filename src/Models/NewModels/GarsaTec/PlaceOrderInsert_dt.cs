/*
 * Carries md_code, qty and a text remark, with the same three integer ids as PlaceOrderDelete_dt.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class PlaceOrderInsert_dt
    {
        public int md_code { get; set; }
        public int qty { get; set; }
        public string remark { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
