/*
 * Carries twelve settable values, made up of strings, integers and one DateTime, with no logic;
 * the requisition select types repeat all twelve and add posted, inv_no, opd_posted and
 * opd_inv_no.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class IpdRequisitionInsertNew_dt
    {
        public string req_no { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        /// <summary>
        /// billtime is kept as a string, separate from the DateTime ddate, so no time format is
        /// checked here.
        /// </summary>
        public string billtime { get; set; }
        public string bedno { get; set; }
        public int refid { get; set; }
        public int firm { get; set; }
        public string fy { get; set; }
        public int ipdno { get; set; }
        public string type { get; set; }
        public int hospid { get; set; }
        public string remarks { get; set; }

    }

}
