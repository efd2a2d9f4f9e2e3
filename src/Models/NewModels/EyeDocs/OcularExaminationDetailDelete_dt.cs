/*
 * Holds one mrdno string property and nothing else; unset, it is null.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class OcularExaminationDetailDelete_dt
    {
        public string mrdno { get; set; }

    }
}
