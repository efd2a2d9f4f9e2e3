/*
 * Holds only a userid typed as string, unlike the int userid elsewhere.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class TempOcularExaminationDetailDelete_dt
    {
        public string userid { get; set; }

    }
}
