using System.Collections.Generic;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class PurcdetList_dt
    {
        public List<Purcdet_dt> Purcdet { get; set; }
    }

    public class PurcdetDelete_dt
    {
        /// <summary>
        /// Defaults to 0 when the JSON body leaves this key out.
        /// </summary>
        public int sn { get; set; }
    }
}
