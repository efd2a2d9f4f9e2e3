/*
 * Groups a string and two integers as plain settable properties, with no behavior.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class MasterStockNumber_dt
    {
        public string inv_no { get; set; }
        public int md_code { get; set; }
        public int tran_id { get; set; }

    }

}
