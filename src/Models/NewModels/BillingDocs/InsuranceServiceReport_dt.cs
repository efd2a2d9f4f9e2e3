/*
 * Holds one row per hib_service with int serial, person and qty values and four float amounts
 * named amount, amount_90, amount_10 and amount_100.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class InsuranceServiceReport_dt
    {
        public string hib_service { get; set; }
        public int serial { get; set; }
        public int person { get; set; }
        public int qty { get; set; }
        public float amount { get; set; }
        public float amount_90 { get; set; }
        public float amount_10 { get; set; }
        public float amount_100 { get; set; }

    }
}
