/*
 * Describes one service row with a name, several rates, codes and flags, all plain settable
 * properties.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.OPDSection.OpdRegistration
{
    public class ServSelectByReg_dt
    {

        public int servid { get; set; }
        public int serial { get; set; }
        public string servname { get; set; }
        public bool newmember { get; set; }
        /// <summary>
        /// ratea is a float unlike the double rates, so 0.1 widens to about 0.100000001 when mixed
        /// with them.
        /// </summary>
        public float ratea { get; set; }
        public double vat { get; set; }
        public double er_rate { get; set; }
        public string ref_code { get; set; }
        public double insurance_rate { get; set; }
        public string ssf_code { get; set; }
        public double ssf_rate { get; set; }
        public bool er { get; set; }

    }
}
