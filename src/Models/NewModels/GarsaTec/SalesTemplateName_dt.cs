/*
 * Pairs an int sn with a name string that stays null until set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec

{
    public class SalesTemplateName_dt
    {
        public int sn
        {
            get;
            set;
        }
        public string name
        {
            get;
            set;
        }
    }
}
