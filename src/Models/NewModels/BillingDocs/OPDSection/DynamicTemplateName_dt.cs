/*
 * Carries form_type and temp_grp_name strings, each null until set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection
{
    public class DynamicTemplateName_dt
    {
        public string form_type { get; set; }
        public string temp_grp_name { get; set; }
    }
}
