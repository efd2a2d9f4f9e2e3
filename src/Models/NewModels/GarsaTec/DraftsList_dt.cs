using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DraftsList_dt
    {
        public List<Drafts_dt> Drafts { get; set; }
    }
}
