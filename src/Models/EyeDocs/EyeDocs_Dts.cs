/*
 * Payload classes for eye records, all keyed by the int mrdno. Insert, update and select shapes
 * share the same date, user and hospid fields. Each delete shape carries mrdno alone, so a delete
 * request identifies records only by that number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace belmedor.api.Belmedor.Models.EyeDocs
{
    public class SmokingHistoryDetailsDelete_dt
    {
        public int mrdno { get; set; }
    }
    /// <summary>
    /// Insert has no sn, while Update and Select do. Apart from that they have the same members, so
    /// sn is what tells an update payload from an insert one.
    /// </summary>
    public class VisionandRefractionInsert_dt
    {
        public int mrdno { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        /// <summary>
        /// biltime and ddate are both DateTime and default to DateTime.MinValue unless they are
        /// sent.
        /// </summary>
        public DateTime biltime { get; set; }
        public int hospid { get; set; }
    }

    public class VisionandRefractionUpdate_dt
    {
        public int sn { get; set; }
        public int mrdno { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public DateTime biltime { get; set; }
        public int hospid { get; set; }

    }

    public class VisionandRefractionSelect_dt
    {
        public int sn { get; set; }
        public int mrdno { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public DateTime biltime { get; set; }
        public int hospid { get; set; }
    }

    public class VisionandRefractionDelete_dt
    {
        public int mrdno { get; set; }

    }
    public class VisionandRefractionDetailsDelete_dt
    {
        public int mrdno { get; set; }

    }

}
