/*
 * Plain data carriers for chief-complaint records: the insert and update shapes hold the same five
 * fields (mrdno, ddate, userid, biltime, hospid), while both delete shapes carry only mrdno.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Transactions;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.EyeDocs
{
    public class ChiefComplainInsert_dt
    {
        public string mrdno { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public DateTime biltime { get; set; }
        public int hospid { get; set; }
    }
    /// <summary>
    /// Same members as ChiefComplainInsert_dt, but a separate type, so a field added to one does
    /// not appear in the other.
    /// </summary>
    public class ChiefComplainUpdate_dt
    {
        public string mrdno { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public DateTime biltime { get; set; }
        public int hospid { get; set; }
    }
    public class ChiefComplainDelete_dt
    {
        public string mrdno { get; set; }
    }
    public class ChiefComplainDetailsDelete_dt
    {
        public string mrdno { get; set; }
    }
}
