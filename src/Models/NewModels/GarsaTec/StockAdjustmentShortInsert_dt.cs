using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Parameters of sp_StockAdjustmentShortInsert: the adjustment book header; the lines come from
    /// the user's tempsalrec rows (userid, login_id, session_id).
    /// </summary>
    public class StockAdjustmentShortInsert_dt
    {
        public DateTime ddate { get; set; }
        public double amount { get; set; }
        public int userid { get; set; }
        public int firm { get; set; }
        public string fy { get; set; }
        public string inv_no { get; set; }
        public string naration { get; set; }
        public string remarks { get; set; }
        public string billtime { get; set; }
        public int pt_code { get; set; }
        public int edited { get; set; }
        public bool stocktransfer { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
