/*
 * Adds a string bs_date to the four properties of HolidayInsert_dt. bs_date is stored as given and
 * is never derived from ddate.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class HolidaySelect_dt
    {
        public int sn { get; set; }
        public DateTime ddate { get; set; }
        public string remarks { get; set; }
        public string type { get; set; }
        public string bs_date { get; set; }
    }
}
