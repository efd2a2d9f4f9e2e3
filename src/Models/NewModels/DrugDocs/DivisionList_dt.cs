/*
 * Wraps a list of Division_dt items; Division is null until assigned.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class DivisionList_dt
    {
        public List<Division_dt> Division { get; set; }
    }
}
