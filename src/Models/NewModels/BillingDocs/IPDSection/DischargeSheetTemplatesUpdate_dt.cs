/*
 * Pairs an sn with a template_name and carries no group or field property.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DischargeSheetTemplatesUpdate_dt
    {
        public int sn { get; set; }
        public string template_name { get; set; }
    }
}
