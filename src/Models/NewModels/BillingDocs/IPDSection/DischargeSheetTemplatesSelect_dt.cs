/*
 * Extends the insert template shape with an sn and two more strings, form_type and temp_grp_name,
 * for which DischargeSheetTemplatesInsert_dt has no property.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.IPDSection
{
    public class DischargeSheetTemplatesSelect_dt
    {
        public int sn { get; set; }
        public int template_group_id { get; set; }
        public string template_name { get; set; }
        public string field_name { get; set; }
        public string form_type { get; set; }
        public string temp_grp_name { get; set; }
    }
}
