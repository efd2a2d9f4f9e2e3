/*
 * Pairs an integer ac_code with three strings, sbname, particular and pan, each null when unset.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class ac_code_select1_dt
    {
        public int ac_code { get; set; }
        public string sbname { get; set; }
        public string particular { get; set; }
        public string pan { get; set; }
    }
}
