/*
 * Holds bs_date as plain text, so this type itself parses or checks no date.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CalendarSelectbyAd_dt
    {
        public string bs_date { get; set; }
    }
}
