/*
 * Describes one record with six strings, two integers and a boolean, all plain settable properties
 * whose contents are not validated.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class IcdcodeSelect_dt
    {
        public string icdcode { get; set; }
        public string particular { get; set; }
        public int icdgroup { get; set; }
        public int serial { get; set; }
        /// <summary>
        /// sex and status are free strings, and no set of allowed values is enforced here.
        /// </summary>
        public string sex { get; set; }
        public string status { get; set; }
        public string code_version { get; set; }
        public bool opdonly { get; set; }
        public string hmis_id { get; set; }
    }

}
