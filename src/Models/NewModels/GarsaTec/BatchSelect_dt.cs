using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A batch of a drug still in stock as sp_Batchselect returns it from stbal; Quantity is the
    /// balance not yet committed (qty - ncommitted).
    /// </summary>
    public class BatchSelect_dt
    {
        public int sn { get; set; }
        public int md_code { get; set; }
        public string batch { get; set; }
        public DateTime exp_date { get; set; }
        public double qty { get; set; }
        public double ncommitted { get; set; }
        public double i_price { get; set; }
        public double c_price { get; set; }
        public double s_price { get; set; }
        public double mrp { get; set; }
        public double excise { get; set; }
        public bool locked { get; set; }
        public string remarks { get; set; }
        public double onminq { get; set; }
        public double bonus { get; set; }
        public DateTime purdate { get; set; }
        public int firm { get; set; }
        public string mrnno { get; set; }
        public int ac_code { get; set; }
        public double Quantity { get; set; }
        public int store { get; set; }
        public string barcode { get; set; }
        public double t_price { get; set; }
        public int tran_id { get; set; }
    }
}
