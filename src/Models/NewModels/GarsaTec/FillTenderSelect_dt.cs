/*
 * Holds thirteen fields: integer codes and counts, the text fields particular and pack, and float
 * prices. The float fields keep only about seven significant digits, so large amounts can round.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class FillTenderSelect_dt
    {
        public int sn { get; set; }
        public int md_code { get; set; }
        public string particular { get; set; }
        public string pack { get; set; }
        public float rate { get; set; }
        public int qty { get; set; }
        public float amount { get; set; }
        public int onminq { get; set; }
        public int bonus { get; set; }
        public float netrate { get; set; }
        public float s_price { get; set; }
        public float mrp { get; set; }
        public int bal { get; set; }

    }
}
