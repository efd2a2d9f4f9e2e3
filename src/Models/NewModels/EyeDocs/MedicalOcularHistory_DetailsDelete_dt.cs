/*
 * Holds a single read-write mrdno string, which reads as null until it is assigned.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class MedicalOcularHistory_DetailsDelete_dt
    {

        public string mrdno { get; set; }

    }
}
