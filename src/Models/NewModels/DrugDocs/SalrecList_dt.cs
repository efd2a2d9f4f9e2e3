using System.Collections.Generic;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class SalrecList_dt
    {
        /// <summary>
        /// Left null when absent, since the property has no initializer.
        /// </summary>
        public List<Salrec_dt> Salrec { get; set; }
    }

    public class SalrecDelete_dt
    {
        public int sn { get; set; }
    }
}
