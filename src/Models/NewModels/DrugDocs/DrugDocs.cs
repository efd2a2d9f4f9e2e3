using System.Collections.Generic;
using System.Web;
using static belmedor.api.Belmedor.Models.NewModels.DrugDocs.drg_doc;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    #region AdjBook Delete
    public class AdjBookDelete_dt
    {
        /// <summary>
        /// This key is a string, unlike the int keys used elsewhere, so an absent value binds as
        /// null rather than 0.
        /// </summary>
        public string inv_no { get; set; }

    }

    public class AdjBookList_dt
    {
        /// <summary>
        /// Binds as null, not as an empty list, when the request has no AdjBook field.
        /// </summary>
        public List<AdjBook_dt> AdjBook { get; set; }
    }
    #endregion

    #region Adjrec Delete
    public class AdjrecDelete_dt
    {
        public int sn { get; set; }
    }

    public class AdjrecList_dt
    {
        /// <summary>
        /// Binds as null when the request has no Adjrec field.
        /// </summary>
        public List<Adjrec_dt> Adjrec { get; set; }
    }
    #endregion

}
