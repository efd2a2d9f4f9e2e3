/*
 * Carries only userid, an int that reads 0 if never set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class tempDrugGenixDelete_dt
    {
        public int userid
        {
            get;
            set;
        }

    }
}
