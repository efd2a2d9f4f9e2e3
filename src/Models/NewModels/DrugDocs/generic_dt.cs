/*
 * Wraps a list of generic items; Generic stays null until something assigns it.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using belmedor.api.Belmedor.Models.Belmedor;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class generic_dt
    {
        public List<generic> Generic { get; set; }
    } 
}
