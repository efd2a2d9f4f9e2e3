/*
 * Carries a DateTime range from init to final, plus int firm, pt_code, user, login and session
 * ids, and the bool ic.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DraftReceiptBookInsert_dt
    {
        /// <summary>
        /// If they are not set, init and final default to DateTime.MinValue.
        /// </summary>
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public int firm { get; set; }
        public bool ic { get; set; }
        public int pt_code { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
