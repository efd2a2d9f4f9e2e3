/*
 * Wraps a list of purch_dt rows in Purch; PurchDelete_dt holds only an int inv_no.
 */
using System.Collections.Generic;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class PurchList_dt
    {
        public List<purch_dt> Purch { get; set; }
    }

    public class PurchDelete_dt
    {
        public int inv_no { get; set; }
    }
}
