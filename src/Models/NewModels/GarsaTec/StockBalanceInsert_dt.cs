/*
 * Request parameters: firm, a vat string, store, compcode and div_id, plus user, login and session
 * ids; unlike the other stock insert shapes, it carries no dates.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockBalanceInsert_dt
    {
        public int firm { get; set; }
        public string vat { get; set; }
        public int store { get; set; }
        public int compcode { get; set; }
        public int div_id { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
