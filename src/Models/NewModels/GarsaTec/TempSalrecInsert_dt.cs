/*
 * Input for adding one line to a temporary sales entry. It has sn, id and nid, qty and free, type,
 * rate, disco and amount, scheme and bonus, partycode, hospid and ipdno, and the user, login and
 * session ids. scheme is a float here, while the read-back line holds it as double.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class TempSalrecInsert_dt
    {
        public int sn { get; set; }
        public int id { get; set; }
        public int nid { get; set; }
        public double qty { get; set; }
        public double free { get; set; }
        public string type { get; set; }
        public double rate { get; set; }
        public double disco { get; set; }
        public double amount { get; set; }
        public float scheme { get; set; }
        public int bonus { get; set; }
        public int partycode { get; set; }
        public int hospid { get; set; }
        public int ipdno { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
