/*
 * Pairs a string and an integer as settable properties with no behavior.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class IpdRequisitionDetailNew_dt
    {
        public string req_no { get; set; }
        public int userid { get; set; }
        
    

    }

}
