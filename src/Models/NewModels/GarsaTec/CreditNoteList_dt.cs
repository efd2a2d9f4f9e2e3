using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CreditNoteList_dt
    {
        public List<CreditNote_dt> Creditnote { get; set; }
    }
}
