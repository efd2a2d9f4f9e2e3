/*
 * Pairs an integer sect_code with its text sector, which is null if unset.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ac_code_selectSelector_dt
    {
        public int sect_code { get; set; }
        public string sector { get; set; }
    }
}
