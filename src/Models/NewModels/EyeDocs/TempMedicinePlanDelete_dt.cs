/*
 * Holds only an int sn; an unset sn reads as 0.
 */
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class TempMedicinePlanDelete_dt
    {

        public int sn { get; set; }

    }
}
