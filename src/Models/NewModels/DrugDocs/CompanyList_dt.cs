/*
 * Wraps a list of CmplistOutPut items; Cmplist stays null until something assigns it.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using belmedor.api.Belmedor.Models.Belmedor;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class CompanyList_dt
    {
        public List<CmplistOutPut> Cmplist { get; set; }
    }
}
