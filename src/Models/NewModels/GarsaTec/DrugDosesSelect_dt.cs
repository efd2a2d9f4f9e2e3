/*
 * Pairs an integer sn with a string doses_name; sn defaults to zero.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugDosesSelect_dt
    {
        public int sn { get; set; }

        public string doses_name { get; set; }
    }
}
