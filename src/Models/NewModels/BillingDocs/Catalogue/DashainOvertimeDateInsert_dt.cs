/*
 * Carries one DateTime, ddate, which holds DateTime.MinValue until it is set.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class DashainOvertimeDateInsert_dt
    {
        public DateTime ddate { get; set; }
    }
}
