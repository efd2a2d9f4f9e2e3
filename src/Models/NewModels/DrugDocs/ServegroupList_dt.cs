using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    /// <summary>
    /// Request shape carrying a list of Servegroup_dt rows.
    /// </summary>
    public class ServegroupList_dt
    {
        public List<Servegroup_dt> Servegroup { get; set; }
    }

    /// <summary>
    /// A service group of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class Servegroup_dt
    {
    }
}
