/*
 * Holds one template item row: int sn, md_code and qty, unit and prodname text, and an int
 * balance, so fractional quantities or balances cannot be stored.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SalesTemplateItemList_dt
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
        public int qty
        {
            get;
            set;
        }
        public string unit
        {
            get;
            set;
        }
        public string prodname
        {
            get;
            set;
        }
        public int balance
        {
            get;
            set;
        }
    }
}
