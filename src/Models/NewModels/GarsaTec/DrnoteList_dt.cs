using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrnoteList_dt
    {
        public List<Drnote_dt> Drnote { get; set; }
    }

    /// <summary>
    /// A debit note of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class Drnote_dt
    {
    }
}
