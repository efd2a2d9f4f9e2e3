/*
 * Property-only carrier for a cash handover entry. It has a firm, ddate and entry_date,
 * per-category amounts such as sales, card, receipt, returns, cashin, cashout and purch, the
 * previous handover, and netcash, cash and adjust. Every one of these is a plain settable value;
 * none is computed here from the other amounts.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CashToTellerInsert_dt
    {
        public int firm { get; set; }
        public DateTime ddate { get; set; }
        /// <summary>
        /// entry_date is separate from ddate. As a DateTime value type it holds DateTime.MinValue
        /// when a caller leaves it unset.
        /// </summary>
        public DateTime entry_date { get; set; }
        public int entry_userid { get; set; }
        public double cash_received { get; set; }
        public double counter_cash { get; set; }
        public double sales { get; set; }
        public double card { get; set; }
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
        public string naration { get; set; }
    }
}
