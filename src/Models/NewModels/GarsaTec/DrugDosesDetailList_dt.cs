using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugDosesDetailList_dt
    {
        public List<DrugDosesDetailSelect_dt> Drugdosesdetail { get; set; }
    }
}
