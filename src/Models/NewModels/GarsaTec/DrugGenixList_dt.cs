using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugGenixList_dt
    {
        public List<DrugGenixSelect_dt> Druggeneric { get; set; }
    }

    /// <summary>
    /// A drug generic of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class DrugGenixSelect_dt
    {
    }
}
