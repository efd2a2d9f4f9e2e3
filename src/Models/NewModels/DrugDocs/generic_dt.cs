using belmedor.api.Belmedor.Data;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class generic_dt
    {
        /// <summary>
        /// Stays null if the request omits the list, so callers should check for null before
        /// iterating.
        /// </summary>
        public List<GenixSelect_dt> Generic { get; set; }
    } 
}
