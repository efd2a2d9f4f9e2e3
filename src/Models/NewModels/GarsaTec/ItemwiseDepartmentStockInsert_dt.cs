/*
 * Request parameters: a firm code, two DateTime pairs (init/final and init_compare/final_compare),
 * and user, login and session ids; nothing here orders or validates the dates.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ItemwiseDepartmentStockInsert_dt
    {
        public int firm { get; set; }
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public DateTime init_compare { get; set; }
        public DateTime final_compare { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
