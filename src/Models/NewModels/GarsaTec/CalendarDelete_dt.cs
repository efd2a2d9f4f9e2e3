/*
 * Holds one DateTime ad_date, which is DateTime.MinValue rather than null when left unset.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CalendarDelete_dt
    {
        public DateTime ad_date { get; set; }
    }
}
