/*
 * Collects nineteen settable values: the twelve fields of IpdRequisitionInsertNew_dt plus posted,
 * inv_no, opd_posted, opd_inv_no, username, referer and user, with no logic.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class RequsitionMasterSelect_dt
    {
        public string req_no { get; set; }
        public DateTime ddate { get; set; }
        public int userid { get; set; }
        public string billtime { get; set; }
        public string bedno { get; set; }
        public int refid { get; set; }
        public int firm { get; set; }
        public string fy { get; set; }
        public int ipdno { get; set; }
        public bool posted { get; set; }
        public string type { get; set; }
        public string inv_no { get; set; }
        public bool opd_posted { get; set; }
        public string opd_inv_no { get; set; }
        public int hospid { get; set; }
        public string remarks { get; set; }
        public string username { get; set; }
        public string referer { get; set; }
        /// <summary>
        /// user is a string kept apart from username and userid, and nothing here keeps the three
        /// consistent.
        /// </summary>
        public string user { get; set; }
    }

}
