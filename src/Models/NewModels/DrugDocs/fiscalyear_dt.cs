using System;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    /// <summary>A fiscal year as fiscalyr_view holds it.</summary>
    public class fiscalyear_dt
    {
        public string prefix { get; set; }
        public DateTime startdate { get; set; }
        public DateTime initdt { get; set; }
        public DateTime finaldt { get; set; }
    }
}
