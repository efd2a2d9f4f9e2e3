/*
 * Holds mrdno, ddate, userid, biltime and hospid; unlike Select it has no sn, and unset DateTime
 * properties read as DateTime.MinValue.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class OcularExaminationInsert_dt
    {

        public string mrdno { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public DateTime biltime { get; set; }
        public int hospid { get; set; }


    }
}
