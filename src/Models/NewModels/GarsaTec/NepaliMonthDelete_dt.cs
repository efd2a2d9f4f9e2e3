/*
 * Holds serial as a string, not an integer, and does no parsing.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class NepaliMonthDelete_dt
    {
        public string serial { get; set; }
    }

}
