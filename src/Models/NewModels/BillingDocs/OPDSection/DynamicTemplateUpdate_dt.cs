/*
 * Pairs an integer template_group_id with a temp_grp_name string, without form_type.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class DynamicTemplateUpdate_dt
    {
        public int template_group_id { get; set; }
        public string temp_grp_name { get; set; }
    }
}
