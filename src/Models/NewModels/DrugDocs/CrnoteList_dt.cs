/*
 * Wraps a list of crnote_dt items from another namespace; Crnote is null until assigned.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class CrnoteList_dt
    {
        public List<crnote_dt> Crnote { get; set; }
    }
}
