/*
 * Holds seven plain settable values, the integers sn and qty and five strings, with nothing
 * computed.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class RequsitionDetailsSelect_dt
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
