/*
 * Wraps a list of sales_dt rows in Sales; SalesDelete_dt holds only an int inv_no.
 */
using System.Collections.Generic;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class SalesList_dt
    {
        public List<sales_dt> Sales { get; set; }
    }

    public class SalesDelete_dt
    {
        public int inv_no { get; set; }
    }
}
