/*
 * Holds the same five properties as Insert and Update plus an int sn, which reads 0 when unset;
 * the DateTime properties cannot be null.
 */
using System;
using System.Web;
using System.ComponentModel.DataAnnotations;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class OcularExaminationSelect_dt
    {
        public int sn { get; set; }
        public string mrdno { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public DateTime biltime { get; set; }
        public int hospid { get; set; }

    }
}
