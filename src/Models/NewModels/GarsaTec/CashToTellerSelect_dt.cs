/*
 * Read-side shape of a cash handover entry. It has the amount columns of the insert shape plus
 * vr_no, fy, a balance, string date fields and user names. Values arrive as set by whoever fills
 * the object; balance and netcash are not derived from the other columns here.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CashToTellerSelect_dt
    {
        public string vr_no { get; set; }
        public int firm { get; set; }
        public string fy { get; set; }
        public DateTime ddate { get; set; }
        public DateTime entry_date { get; set; }
        public int entry_userid { get; set; }
        public double cash_received { get; set; }
        public double counter_cash { get; set; }
        public double sales { get; set; }
        public double receipt { get; set; }
        public double drnote { get; set; }
        public double cashin { get; set; }
        public double salesreturn { get; set; }
        public double cashout { get; set; }
        public double crnote { get; set; }
        public double purch { get; set; }
        public double previous_handover { get; set; }
        public double netcash { get; set; }
        public double cash { get; set; }
        public double adjust { get; set; }
        public int userid { get; set; }
        public string billtime { get; set; }
        public double card { get; set; }
        /// <summary>
        /// bs_date and bs_entry_date are plain strings alongside the DateTime ddate and entry_date.
        /// Nothing here parses them or links them to those fields.
        /// </summary>
        public string bs_date { get; set; }
        public string bs_entry_date { get; set; }
        public double balance { get; set; }
        /// <summary>
        /// username and entry_username are text carried next to the numeric userid and
        /// entry_userid. They are not looked up from them in this class.
        /// </summary>
        public string username { get; set; }
        public string entry_username { get; set; }
    }
}
