using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The net quantity and amount of a product issued to a department in the period as
    /// sp_IssueStockSummaryReport returns them.
    /// </summary>
    public class IssueStockSummaryReport_dt
    {
        public string compname { get; set; }
        public string Department { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public double qty { get; set; }
        public double amount { get; set; }
    }
}
