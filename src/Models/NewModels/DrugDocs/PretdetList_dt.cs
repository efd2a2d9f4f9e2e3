/*
 * Wraps a list of pretdet_dt rows in Pretdet; PretdetDelete_dt holds only an int sn.
 */
using System.Collections.Generic;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class PretdetList_dt
    {
        public List<pretdet_dt> Pretdet { get; set; }
    }

    public class PretdetDelete_dt
    {
        public int sn { get; set; }
    }
}
