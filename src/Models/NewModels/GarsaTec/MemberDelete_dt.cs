/*
 * Carries one integer property, hospid, which is zero until a value is set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class MemberDelete_dt
    {
        public int hospid { get; set; }
    }

}
