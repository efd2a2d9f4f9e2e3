/*
 * Wraps a list of purcdet_dt rows in Purcdet; PurcdetDelete_dt holds only an int sn.
 */
using System.Collections.Generic;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class PurcdetList_dt
    {
        public List<purcdet_dt> Purcdet { get; set; }
    }

    public class PurcdetDelete_dt
    {
        public int sn { get; set; }
    }
}
