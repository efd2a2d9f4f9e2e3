/*
 * Holds genid and userid as ints, plus genericname text that stays null until set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class tempDrugGenericSelect_dt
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
