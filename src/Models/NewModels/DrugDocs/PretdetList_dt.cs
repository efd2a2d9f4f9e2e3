using System.Collections.Generic;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class PretdetList_dt
    {
        /// <summary>
        /// No initializer, so a missing array leaves this null, not empty.
        /// </summary>
        public List<Pretdet_dt> Pretdet { get; set; }
    }

    public class PretdetDelete_dt
    {
        public int sn { get; set; }
    }
}
