/*
 * Input shape for a sales entry. It holds ddate, fy, inv_no, salestype and billon, the department
 * and bulk flags, truerate, reserved quantities, and the user, login and session ids. There are no
 * checks: unset ints read 0 and unset strings read null.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SalrecInsert_dt
    {
        public int rep_code { get; set; }
        public DateTime ddate { get; set; }
        public string fy { get; set; }
        public string inv_no { get; set; }
        public string salestype { get; set; }
        public string billon { get; set; }
        public Boolean department { get; set; }
        public string sl_type { get; set; }
        public Boolean bulk { get; set; }
        public double truerate { get; set; }
        public int reserved_qty { get; set; }
        public int reserved_free { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
