/*
 * Pairs an integer sn with a string detail; detail stays null until set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugRackGroupSelect_dt
    {
        public int sn { get; set; }

        public string detail { get; set; }
    }
}
