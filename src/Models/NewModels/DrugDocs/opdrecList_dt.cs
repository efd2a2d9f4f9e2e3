using System.Collections.Generic;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class opdrecList_dt
    {
        public List<opdrec_dt> Opdrec { get; set; }
    }
    
    public class opdrecDelete_dt
    {
        /// <summary>
        /// An int key, so an absent value binds as 0.
        /// </summary>
        public int sn { get; set; }
    }

    /// <summary>
    /// An OPD bill line of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class opdrec_dt
    {
    }
}
