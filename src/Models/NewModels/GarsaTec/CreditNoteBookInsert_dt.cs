/*
 * Carries filter values: the bool ddate, a DateTime range from init to final, string bounds
 * invinit and invfinal, and int ids.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CreditNoteBookInsert_dt
    {
        public bool ddate { get; set; }
        /// <summary>
        /// An unset DateTime keeps DateTime.MinValue, so a missing init or final is never null.
        /// </summary>
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public string invinit { get; set; }
        public string invfinal { get; set; }
        public int firm { get; set; }
        public int pt_code { get; set; }
        public bool ic { get; set; }
        public string type { get; set; }
        public string search { get; set; }
        public int userid { get; set; }
        public int session_id { get; set; }
        public int login_id { get; set; }
    }
}
