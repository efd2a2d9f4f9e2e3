/*
 * Plain data holder pairing a group (grpid, groupname) with a referer (refid, referer), plus an
 * int nob and a float namt.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class GroupwiseReferreReport_dt
    {
        public int grpid { get; set; }
        public string groupname { get; set; }
        public int refid { get; set; }
        public string referer { get; set; }
        public int nob { get; set; }
        public float namt { get; set; }

    }
}
