/*
 * Holds every property of EmployeeCategoryDetailIndividualInsert_dt plus detail, detail_type, a
 * status flag and two extra floats.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeCategoryDetailIndividualSelect_dt
    {
        public int category_id { get; set; }
        public int payroll_type_id { get; set; }
        public float amount { get; set; }
        public int sn { get; set; }
        public string based { get; set; }
        public string calculateon { get; set; }
        public bool attendence { get; set; }
        public string detail { get; set; }
        public string detail_type { get; set; }
        public string shift { get; set; }
        public bool min_hr { get; set; }
        /// <summary>
        /// basic and salary are floats that are independent of amount, and no property here is
        /// computed from another.
        /// </summary>
        public float basic { get; set; }
        public float salary { get; set; }
        public bool status { get; set; }
    }
}
