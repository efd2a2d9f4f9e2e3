/*
 * Holds one listed row made of string and integer identifiers, a float amount, text settings and
 * four boolean flags. It has no logic, so each auto-property keeps exactly what is assigned: unset
 * ints read 0, bools false and strings null.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class DesignationList_dt
    {
        public string emptype { get; set; }
        public string typedetail { get; set; }
        public string detail { get; set; }
        public int desi_code { get; set; }
        public string designation { get; set; }
        public string detail_type { get; set; }
        public int sn { get; set; }
        public int category_id { get; set; }
        public int payroll_type_id { get; set; }
        public float amount { get; set; }
        public string based { get; set; }
        public string calculateon { get; set; }
        public bool attendence { get; set; }
        public string shift { get; set; }
        public bool min_hr { get; set; }
        public bool min_day { get; set; }
        public bool status { get; set; }
    }
}
