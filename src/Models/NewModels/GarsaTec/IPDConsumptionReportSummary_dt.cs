/*
 * An integer md_code and a string prodname come first, followed by the nine numeric fields of
 * IPDConsumptionReportSum_dt with matching types, plus retu_per; all are plain settable values.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class IPDConsumptionReportSummary_dt
    {
        public int md_code { get; set; }
        public string prodname { get; set; }
        public int ssqty { get; set; }
        public double ssamount { get; set; }
        public int ssfree { get; set; }
        public double ffvalue { get; set; }
        public int rrqty { get; set; }
        public int nqty { get; set; }
        public double rramount { get; set; }
        public double net { get; set; }
        /// <summary>
        /// Unlike the sum type, this row carries retu_per, and it is stored as supplied, not
        /// calculated.
        /// </summary>
        public double retu_per { get; set; }
        public double copay { get; set; }
    }

}
