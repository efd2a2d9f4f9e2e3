/*
 * Carries an sn and md_code pair, both ints that default to 0.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SalesTemplateItemDel_dt
    {
        public int sn
        {
            get;
            set;
        }
        public int md_code
        {
            get;
            set;
        }
    }
}
