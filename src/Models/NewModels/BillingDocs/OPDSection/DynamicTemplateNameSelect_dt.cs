/*
 * Pairs form_type and temp_grp_name with an integer template_group_id, which reads 0 when unset.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class DynamicTemplateNameSelect_dt
    {
        public string form_type { get; set; }
        public string temp_grp_name { get; set; }
        public int template_group_id { get; set; }

        

    }
}
