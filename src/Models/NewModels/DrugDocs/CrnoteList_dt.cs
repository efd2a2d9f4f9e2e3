using belmedor.api.Belmedor.Data;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class CrnoteList_dt
    {
        /// <summary>
        /// Wrapper holding credit notes under the name Crnote.
        /// </summary>
        public List<Crnote_dt> Crnote { get; set; }
    }
}
