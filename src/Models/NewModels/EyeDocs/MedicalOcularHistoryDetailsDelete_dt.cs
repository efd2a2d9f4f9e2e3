/*
 * Holds a single read-write userid, typed as string, which reads null until assigned.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class MedicalOcularHistoryDetailsDelete_dt
    {

        public string userid { get; set; }

    }
}
