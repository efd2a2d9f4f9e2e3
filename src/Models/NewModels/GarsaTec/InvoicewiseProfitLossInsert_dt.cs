/*
 * Groups the inputs of an invoicewise profit and loss insert: the init and final dates plus firm,
 * type and the userid, login_id and session_id values.
 */
using System;
using System.Web;


namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class InvoicewiseProfitLossInsert_dt
    {

        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public int firm { get; set; }
        public string type { get; set; }
        public int userid { get; set; }
        public int login_id { get; set; }
        public int session_id { get; set; }
    }
}
