/*
 * One row per ward and group: wardno with particular text, grpid and groupname, and two int
 * counts, qty and nop.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class WardwiseServiceGroupReport_dt
    {
        public int wardno { get; set; }
        public string particular { get; set; }
        public int grpid { get; set; }
        public string groupname { get; set; }
        public int qty { get; set; }
        public int nop { get; set; }
    }
}
