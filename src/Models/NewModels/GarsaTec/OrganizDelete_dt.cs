/*
 * Carries one integer property that defaults to zero until set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class OrganizDelete_dt
    {
        public int orgid { get; set; }
    }

}
