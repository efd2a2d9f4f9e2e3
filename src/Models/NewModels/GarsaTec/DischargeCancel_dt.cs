/*
 * Wraps a single string property, which holds null until a value is assigned.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DischargeCancel_dt
    {
        public string dischargeno { get; set; }
    }

}
