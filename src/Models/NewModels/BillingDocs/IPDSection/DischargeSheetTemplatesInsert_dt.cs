/*
 * Groups a template_group_id with a template_name and a field_name; no property is validated or
 * constrained here.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DischargeSheetTemplatesInsert_dt
    {
        public int template_group_id { get; set; }
        public string template_name { get; set; }
        public string field_name { get; set; }
    }
}
