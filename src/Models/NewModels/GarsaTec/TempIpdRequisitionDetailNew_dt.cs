/*
 * Holds four integers, a string and a double; IpdRequisitionMedicineSelect_dt carries all six of
 * these fields.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class TempIpdRequisitionDetailNew_dt
    {
        public int md_code { get; set; }
        public int qty { get; set; }
        public int userid { get; set; }
        public string prodname { get; set; }
        public double s_price { get; set; }
        public int genid { get; set; }
    }

}
