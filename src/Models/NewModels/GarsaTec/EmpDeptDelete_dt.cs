/*
 * Holds a single integer, dptid, as its only member; it defaults to zero.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class EmpDeptDelete_dt
    {
        public int dptid { get; set; }
    }
}
