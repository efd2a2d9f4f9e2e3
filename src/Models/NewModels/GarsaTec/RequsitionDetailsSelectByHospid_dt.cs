/*
 * Has the same seven properties, with the same types and order, as RequsitionDetailsSelect_dt, but
 * the two classes share no base type.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class RequsitionDetailsSelectByHospid_dt
    {
        public int sn { get; set; }
        public string req_no { get; set; }
        public string particular { get; set; }
        public string type { get; set; }
        public int qty { get; set; }
        public string referer { get; set; }
        public string generic { get; set; }
    }

}
