/*
 * Pairs a DateTime ddate with a separate string bs_date, and nothing here converts between them.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class DashainOvertimeDateSelect_dt
    {
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
    }
}
