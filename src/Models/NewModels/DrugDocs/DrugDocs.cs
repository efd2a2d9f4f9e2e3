/*
 * Property-only data holders: two carry a single key (a string inv_no or an int sn), and two wrap
 * a list of adjbook_dt or adjrec_dt records from the data import/export models namespace.
 */
using System.Collections.Generic;
using System.Web;
using belmedor.api.Belmedor.Models.BelmedorDataImportExport;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    #region AdjBook Delete
    public class AdjBookDelete_dt
    {
        public string inv_no { get; set; }

    }

    public class AdjBookList_dt
    {
        public List<adjbook_dt> AdjBook { get; set; }
    }
    #endregion

    #region Adjrec Delete
    public class AdjrecDelete_dt
    {
        public int sn { get; set; }
    }

    public class AdjrecList_dt
    {
        public List<adjrec_dt> Adjrec { get; set; }
    }
    #endregion

}
