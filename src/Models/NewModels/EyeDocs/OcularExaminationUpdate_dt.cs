/*
 * Has the same five properties as Insert; userid is an int here, whereas some delete classes hold
 * userid as a string.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class OcularExaminationUpdate_dt
    {

        public string mrdno { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public DateTime biltime { get; set; }
        public int hospid { get; set; }

    }
}
