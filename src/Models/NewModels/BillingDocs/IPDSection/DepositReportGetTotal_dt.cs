/*
 * Carries one total amount as a double, readable and writable through a public property.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DepositReportGetTotal_dt
    {
        public double total { get; set; }
    }
}
