/*
 * Two data holders: one wraps a list of stopen_dt rows under Stopen, the other carries a single
 * integer sn.
 */
using System.Collections.Generic;
using System.Web;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class StopenList_dt
    {
        public List<stopen_dt> Stopen { get; set; }
    }

    public class StopenDelete_dt
    {
        public int sn { get; set; }
    }
}
