using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    /// <summary>
    /// Request shape carrying a list of Service_dt rows.
    /// </summary>
    public class ServiceList_dt
    {
        public List<Service_dt> Service { get; set; }
    }

    /// <summary>
    /// A service of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class Service_dt
    {
    }
}
