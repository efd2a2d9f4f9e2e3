using belmedor.api.Belmedor.Data;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class CompanyList_dt
    {
        /// <summary>
        /// Wrapper holding companies under the name Cmplist.
        /// </summary>
        public List<CmpListix_dt> Cmplist { get; set; }
    }
}
