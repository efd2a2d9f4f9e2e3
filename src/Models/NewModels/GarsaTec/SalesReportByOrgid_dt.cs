using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The net sales of the period to a member of an organisation as sp_SalesReportByOrgid
    /// returns them.
    /// </summary>
    public class SalesReportByOrgid_dt
    {
        public int orgid { get; set; }
        public string orgname { get; set; }
        public int hospid { get; set; }
        public string pname { get; set; }
        public double net { get; set; }
    }
}
