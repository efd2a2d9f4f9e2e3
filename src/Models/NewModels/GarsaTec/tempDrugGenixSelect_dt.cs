/*
 * Holds ints genid and userid with a genericname string, null when not assigned.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class tempDrugGenixSelect_dt
    {
        public int genid
        {
            get;
            set;
        }
        public int userid
        {
            get;
            set;
        }
        public string genericname
        {
            get;
            set;
        }
    }
}
