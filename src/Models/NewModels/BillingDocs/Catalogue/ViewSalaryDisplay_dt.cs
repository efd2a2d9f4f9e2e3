/*
 * Holds addition, deduction and total as separate floats. total is a stored value and is not
 * computed from the other two.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs.Catalogue
{
    public class ViewSalaryDisplay_dt
    {
        public int emp_code { get; set; }
        public string employee { get; set; }
        public float addition { get; set; }
        public float deduction { get; set; }
        public float total { get; set; }
    }

}
