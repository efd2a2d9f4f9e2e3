/*
 * Request parameters with a single DateTime, where DebtorList1Insert_dt takes a pair, plus sector
 * and sb codes and session ids.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DebtorListInsert_dt
    {
        public DateTime ddate { get; set; }
        public int sect_code { get; set; }
        public int sb_code { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
