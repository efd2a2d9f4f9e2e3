/*
 * Carries rackid and md_code, the two integers that DrugrackSelect_dt also holds.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugrackInsert_dt
    {
        public int rackid { get; set; }
        public int md_code { get; set; }
    }
}
