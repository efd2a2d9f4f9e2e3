/*
 * Holds a single integer ac_code, which reads as zero when left unset.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class Ac_Code_Delete_dt
    {
        public int ac_code { get; set; }
    }
}
