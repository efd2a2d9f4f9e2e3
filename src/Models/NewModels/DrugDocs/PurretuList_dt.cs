/*
 * Wraps a list of purretu_dt rows in Purretu; PurretuDelete_dt holds inv_no as a string, not int.
 */
using System.Collections.Generic;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class PurretuList_dt
    {
        public List<purretu_dt> Purretu { get; set; }
    }

    public class PurretuDelete_dt
    {
        public string inv_no { get; set; }
    }
}
