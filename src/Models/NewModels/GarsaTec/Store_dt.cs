/*
 * Pairs an int id with a store string that stays null until assigned.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class Store_dt
    {
        public int id
        {
            get;
            set;
        }
        public string store
        {
            get;
            set;
        }
    }
}
