/*
 * Wraps a list of salrec_dt rows in Salrec; SalrecDelete_dt holds only an int sn.
 */
using System.Collections.Generic;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class SalrecList_dt
    {
        /// <summary>
        /// Null until assigned, since the class never creates the list.
        /// </summary>
        public List<salrec_dt> Salrec { get; set; }
    }

    public class SalrecDelete_dt
    {
        public int sn { get; set; }
    }
}
