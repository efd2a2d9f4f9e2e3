/*
 * Flat record of two integer and three string properties; the strings stay null unless set, and
 * nothing validates them.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class DrugCategoryReport_dt
    {
        public int grpid { get; set; }
        public string groupname { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public string unit { get; set; }
    }
}
