/*
 * Holds two ints, md_code and userid, both 0 when not supplied.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec

{
    public class TempDrugGenix_dt
    {
        public int md_code
        {
            get;
            set;
        }
        public int userid
        {
            get;
            set;
        }
    }
}
