using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrnoteList_dt
    {
        public List<Drnote_dt> Drnote { get; set; }
    }
}
