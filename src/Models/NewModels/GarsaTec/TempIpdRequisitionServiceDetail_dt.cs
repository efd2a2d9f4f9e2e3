/*
 * Holds three integers and a string, and IpdRequisitionServiceSelect_dt also carries all four.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class TempIpdRequisitionServiceDetail_dt
    {
        public int servid { get; set; }
        public int qty { get; set; }
        public int userid { get; set; }
        public string servname { get; set; }
    }

}
