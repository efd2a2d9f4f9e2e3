using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    /// <summary>
    /// Request shape carrying a list of Stbal_dt rows.
    /// </summary>
    public class StbalList_dt
    {
        public List<Stbal_dt> Stbal { get; set; }
    }

    /// <summary>
    /// Delete request; sn selects the row to remove.
    /// </summary>
    public class StbalDelete_dt
    {
        public int sn { get; set; }
    }

    /// <summary>
    /// A stock balance row of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class Stbal_dt
    {
    }
}
