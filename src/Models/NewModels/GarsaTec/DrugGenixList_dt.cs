using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugGenixList_dt
    {
        public List<DrugGenixSelect_dt> Druggeneric { get; set; }
    }
}
