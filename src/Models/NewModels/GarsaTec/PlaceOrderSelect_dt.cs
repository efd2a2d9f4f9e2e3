using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// One draft order line of a user session as sp_PlaceOrderSelect returns it from tTender.
    /// </summary>
    public class PlaceOrderSelect_dt
    {
        public int sn { get; set; }
        public int md_code { get; set; }
        public string particular { get; set; }
        public string pack { get; set; }
        public int qty { get; set; }
        public float rate { get; set; }
        public int limit { get; set; }
        public string remarks { get; set; }
    }
}
