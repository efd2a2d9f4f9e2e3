/*
 * Pairs an integer sn with a string, both plain settable properties.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class Naration_dt
    {
        public int sn { get; set; }

        public string narations { get; set; }

    }

}
