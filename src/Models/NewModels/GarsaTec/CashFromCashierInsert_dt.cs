/*
 * Property-only carrier for one cash entry: date, teller, debit and credit amounts, account code
 * and a cashier flag. Nothing here checks or computes any value.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CashFromCashierInsert_dt
    {
        public string vr_no { get; set; }
        public DateTime ddate { get; set; }
        public int teller_id { get; set; }
        public float debit { get; set; }
        public float credit { get; set; }
        public string billtime { get; set; }
        public int userid { get; set; }
        public string vr_type { get; set; }
        public string fy { get; set; }
        public int firm { get; set; }
        public int ac_code { get; set; }
        public bool cashier { get; set; }
    }
}
