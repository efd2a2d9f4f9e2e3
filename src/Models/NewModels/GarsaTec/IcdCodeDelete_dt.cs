/*
 * Carries a single string property, null until a value is assigned.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class IcdCodeDelete_dt
    {
        public string icdcode { get; set; }
    }

}
