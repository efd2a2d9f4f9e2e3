using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// An invoice of a party as sp_PartyInvoice returns it: its date and number with the
    /// amounts that sp_PartyInvoiceSum totals.
    /// </summary>
    public class PartyInvoice_dt : PartyInvoiceSum_dt
    {
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public string inv_no { get; set; }
    }
}
