using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    /// <summary>
    /// A division (department) as the division table holds it; sp_ProductwiseSummaryDivision
    /// returns the active ones of a user.
    /// </summary>
    public class Division_dt
    {
        public int dp_id { get; set; }
        public string groupname { get; set; }
        public string status { get; set; }
        public bool detail { get; set; }
        public bool lab { get; set; }
        public bool service { get; set; }
    }
}
