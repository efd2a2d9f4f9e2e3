/*
 * Holds two integers and a string as settable properties, with no behavior.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DeleteFromIpdRequisition_dt
    {
        public int userid { get; set; }
        public int sn { get; set; }
        public string types { get; set; }
    }

}
