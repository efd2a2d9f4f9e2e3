/*
 * Groups two integers and two strings as plain settable properties, with no behavior attached.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class WardSelect_dt
    {
        public int wardno { get; set; }
        public string particular { get; set; }
        public int wardtype { get; set; }
        public string tag { get; set; }
    }

}
