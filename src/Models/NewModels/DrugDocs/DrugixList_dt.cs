/*
 * Wraps a list of Drug items in a property also named Drug; null until assigned.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using belmedor.api.Belmedor.Models.Belmedor;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class DrugixList_dt
    {
        public List<Drug> Drug { get; set; }
    }
}
