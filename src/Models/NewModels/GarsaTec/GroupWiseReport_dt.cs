using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The quantity and amount of a product sold to a party in the period as sp_GroupWiseReport
    /// returns them.
    /// </summary>
    public class GroupWiseReport_dt
    {
        public int pt_code { get; set; }
        public string particular { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public double qty { get; set; }
        public double amount { get; set; }
    }
}
