/*
 * Same properties as DrugCategoryReport_dt minus unit: two integers and two strings, no behavior.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class DrugCategorySetupReport_dt
    {
        public int grpid { get; set; }
        public string groupname { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
    }
}
