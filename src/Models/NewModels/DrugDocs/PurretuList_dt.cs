using System.Collections.Generic;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class PurretuList_dt
    {
        public List<Purretu_dt> Purretu { get; set; }
    }

    public class PurretuDelete_dt
    {
        /// <summary>
        /// A string key, so a missing value stays null rather than 0.
        /// </summary>
        public string inv_no { get; set; }
    }
}
