/*
 * Holds just an mrdno string, which reads null when unassigned.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class OcularExaminationDelete_dt
    {

        public string mrdno { get; set; }

    }
}
