/*
 * Holds sn, a DateTime ddate and two strings, remarks and type. ddate defaults to
 * DateTime.MinValue.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class HolidayInsert_dt
    {
        public int sn { get; set; }
        public DateTime ddate { get; set; }
        public string remarks { get; set; }
        public string type { get; set; }
    }
}
