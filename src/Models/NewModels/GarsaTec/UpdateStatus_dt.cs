/*
 * Carries an inv_no, a status string and a userid as settable properties.
 */
using System.Web;


namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class UpdateStatus_dt
    {
        public string inv_no { get; set; }
        public string status { get; set; }
        public int userid { get; set; }
    }
}
