/*
 * Holds template_name_sn, md_code and qty as ints, so quantities are whole numbers and read 0 when
 * unset.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SalesTemplateItemInsert_dt
    {
        public int template_name_sn
        {
            get;
            set;
        }
        public int md_code
        {
            get;
            set;
        }
        public int qty
        {
            get;
            set;
        }
    }
}
