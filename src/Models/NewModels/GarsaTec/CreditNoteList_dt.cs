using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CreditNoteList_dt
    {
        public List<CreditNote_dt> Creditnote { get; set; }
    }

    /// <summary>
    /// A credit note of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class CreditNote_dt
    {
    }
}
