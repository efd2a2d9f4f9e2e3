/*
 * Row with sn, dp_id, groupname and an int nob, then amount, discount, taxable, nontaxable, vatamt
 * and total.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class ServiceDivisionWiseExportReport_dt
    {
        public int sn { get; set; }
        public int dp_id { get; set; }
        public string groupname { get; set; }
        public int nob { get; set; }
        public float amount { get; set; }
        /// <summary>
        /// discount and vatamt are double while the other amounts are float.
        /// </summary>
        public double discount { get; set; }
        public float taxable { get; set; }
        public float nontaxable { get; set; }
        public double vatamt { get; set; }
        public float total { get; set; }

    }
}
