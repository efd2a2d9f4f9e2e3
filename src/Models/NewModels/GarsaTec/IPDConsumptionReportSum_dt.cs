/*
 * Holds nine numeric properties, four int and five double, with no computation between them.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class IPDConsumptionReportSum_dt
    {
        public int ssqty { get; set; }
        public double ssamount { get; set; }
        public int ssfree { get; set; }
        public double ffvalue { get; set; }
        public int rrqty { get; set; }
        public int nqty { get; set; }
        public double rramount { get; set; }
        /// <summary>
        /// net is stored as given; the class derives nothing from the other totals.
        /// </summary>
        public double net { get; set; }
        public double copay { get; set; }
        
    }

}
