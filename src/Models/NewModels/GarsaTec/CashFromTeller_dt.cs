/*
 * Carries a single float amount tied to a firm, date, teller and user. bank_deposit is a bool, so
 * it reads false when left unset.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CashFromTeller_dt
    {
        public int firm { get; set; }
        public DateTime ddate { get; set; }
        public int teller_id { get; set; }
        public float amount { get; set; }
        public string billtime { get; set; }
        public int userid { get; set; }
        public bool bank_deposit { get; set; }
    }
}
