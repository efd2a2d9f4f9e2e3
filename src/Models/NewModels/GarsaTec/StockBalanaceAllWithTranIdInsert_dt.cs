/*
 * Request parameters: a firm code, init and final DateTime values, and the user, login and session
 * ids, with no validation.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockBalanaceAllWithTranIdInsert_dt
    {
        public int firm { get; set; }
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
