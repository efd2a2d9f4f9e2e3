using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A user's draft service line as sp_TempIpdRequisitionDetailServiceSelect returns it.
    /// </summary>
    public class TempIpdRequisitionDetailServiceSelect_dt
    {
        public int sn { get; set; }
        public int servid { get; set; }
        public string servname { get; set; }
        public int qty { get; set; }
        public int userid { get; set; }
    }
}
