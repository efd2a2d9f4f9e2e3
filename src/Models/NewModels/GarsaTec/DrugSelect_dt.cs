/*
 * Groups one integer and three strings as plain settable properties without any behavior.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugSelect_dt
    {
        public int md_code { get; set; }
        public string prodname { get; set; }
        public string unit { get; set; }
        public string tag { get; set; }
    }

}
