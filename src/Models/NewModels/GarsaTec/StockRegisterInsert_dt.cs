/*
 * Input parameters for a stock register request. They are an init-to-final DateTime range, firm,
 * md_code, store, and the user, login and session ids. Nothing here checks that init precedes
 * final.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class StockRegisterInsert_dt
    {
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public int firm { get; set; }
        public int md_code { get; set; }
        public int store { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
