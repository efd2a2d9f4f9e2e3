using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Wrapper for a batch of calendar rows; Calendar is null when absent from the JSON.
    /// </summary>
    public class CalendarList_dt
    {
        public List<Calendar_dt> Calendar { get; set; }
    }

    /// <summary>
    /// A calendar day of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class Calendar_dt
    {
    }
}
