/*
 * Two data holders: one wraps a list of salretu_dt rows under Salretu, the other carries a single
 * integer sn.
 */
using System.Collections.Generic;
using System.Web;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class SalretuList_dt
    {
        public List<salretu_dt> Salretu { get; set; }
    }

    public class SalretuDelete_dt
    {
        public int sn { get; set; }
    }
}
