/*
 * Carries one group's income_pc, int qty and amount, disc_amt, net and nicu_amount figures,
 * grouped by grpid and groupname.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class GroupwiseSummaryIncomePc_dt
    {
        public int grpid { get; set; }
        public string groupname { get; set; }
        public double income_pc { get; set; }
        public int qty { get; set; }
        public float amount { get; set; }
        /// <summary>
        /// income_pc and disc_amt are double while amount, net and nicu_amount are float, so
        /// combining them means converting.
        /// </summary>
        public double disc_amt { get; set; }
        public float net { get; set; }
        public float nicu_amount { get; set; }
    }
}
