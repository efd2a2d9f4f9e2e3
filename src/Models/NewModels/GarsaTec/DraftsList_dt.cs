using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DraftsList_dt
    {
        public List<Drafts_dt> Drafts { get; set; }
    }

    /// <summary>
    /// A draft of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class Drafts_dt
    {
    }
}
