using belmedor.api.Belmedor.Data;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class DrugixList_dt
    {
        /// <summary>
        /// Wrapper holding the drug list under the name Drug.
        /// </summary>
        public List<DrugixSelect_dt> Drug { get; set; }
    }
}
