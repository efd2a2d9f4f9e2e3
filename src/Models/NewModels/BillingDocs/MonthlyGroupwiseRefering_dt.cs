/*
 * Same fields as GroupwiseReferreReport_dt plus a leading bsdate string, so each group and referer
 * row also carries that text key.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class MonthlyGroupwiseRefering_dt
    {
        public string bsdate { get; set; }
        public int grpid { get; set; }
        public string groupname { get; set; }
        public int refid { get; set; }
        public string referer { get; set; }
        public int nob { get; set; }
        public float namt { get; set; }

    }
}
