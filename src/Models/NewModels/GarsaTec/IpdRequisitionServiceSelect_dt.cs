/*
 * Shares every field of RequsitionMasterSelect_dt except user, then adds sn, genid and the fields
 * of TempIpdRequisitionServiceDetail_dt: servid, servname, qty, and userid, which is already
 * present. All values are plain settable properties.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class IpdRequisitionServiceSelect_dt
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
        public int genid { get; set; }
        public int sn { get; set; }
        /// <summary>
        /// servid and servname stand in place of md_code and prodname in the medicine counterpart,
        /// and this type has no s_price field.
        /// </summary>
        public int servid { get; set; }
        public string servname { get; set; }
        public int qty { get; set; }
        public string referer { get; set; }
    }

}
