/*
 * Holds one integer, newcode, which defaults to zero until set.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class DrugMaxSelect_dt
    {
        public int newcode { get; set; }
    }
}
