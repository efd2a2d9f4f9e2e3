/*
 * Wraps a list of fiscalyear_dt items; Fiscalyear is null until assigned.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class fiscalyearList_dt
    {
        public List<fiscalyear_dt> Fiscalyear { get; set; }
    }
}
