using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugDosesDetailList_dt
    {
        public List<DrugDosesDetailSelect_dt> Drugdosesdetail { get; set; }
    }

    /// <summary>
    /// A drug dose detail of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class DrugDosesDetailSelect_dt
    {
    }
}
