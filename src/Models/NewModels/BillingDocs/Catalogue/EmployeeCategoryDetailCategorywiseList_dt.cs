/*
 * Holds one listed row: category_id, emptype_id, emptype, desi_code and designation alongside an
 * sn, a payroll_type_id with its detail texts, a float amount and flags.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class EmployeeCategoryDetailCategorywiseList_dt
    {
        public int category_id { get; set; }
        public int emptype_id { get; set; }
        public int emptype { get; set; }
        public int desi_code { get; set; }
        public string designation { get; set; }
        public int sn { get; set; }
        public int payroll_type_id { get; set; }
        public string detail { get; set; }
        public string detail_type { get; set; }
        /// <summary>
        /// amount is a float, so assigning a double to it needs an explicit cast and may round.
        /// </summary>
        public float amount { get; set; }
        public string based { get; set; }
        public string calculateon { get; set; }
        public bool attendence { get; set; }
        public bool status { get; set; }
    }
}
