/*
 * Request parameters: two DateTime bounds, three int codes, two bool flags, and the user, login
 * and session ids; nothing here orders or validates the dates.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DebtorList1Insert_dt
    {
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public int sect_code { get; set; }
        public int gr_code { get; set; }
        public int sb_code { get; set; }
        /// <summary>
        /// group is a contextual keyword only inside query expressions, so it is a legal property
        /// name.
        /// </summary>
        public bool group { get; set; }
        public bool inc_opbal { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
