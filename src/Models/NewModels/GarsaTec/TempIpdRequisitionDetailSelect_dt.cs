using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A user's draft medicine line as sp_TempIpdRequisitionDetailSelect returns it, with the
    /// generic's name.
    /// </summary>
    public class TempIpdRequisitionDetailSelect_dt
    {
        public int sn { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public int qty { get; set; }
        public int userid { get; set; }
        public decimal s_price { get; set; }
        public int genid { get; set; }
        public string generic { get; set; }
    }
}
