/*
 * Combines every field of RequsitionMasterSelect_dt except user with the six fields of
 * TempIpdRequisitionDetailNew_dt, plus sn and generic, in one flat object. userid appears in both
 * sources but is held once. All values are plain settable properties with no logic.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class IpdRequisitionMedicineSelect_dt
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
        /// <summary>
        /// When these values are not supplied, posted and opd_posted default to false and the
        /// inv_no strings default to null.
        /// </summary>
        public bool posted { get; set; }
        public string type { get; set; }
        public string inv_no { get; set; }
        public bool opd_posted { get; set; }
        public string opd_inv_no { get; set; }
        public int hospid { get; set; }
        public string remarks { get; set; }
        public string username { get; set; }
        /// <summary>
        /// sn and req_no also appear together in RequsitionDetailsSelect_dt.
        /// </summary>
        public int sn { get; set; }
        public int md_code { get; set; }
        public int qty { get; set; }
        public double s_price { get; set; }
        public string prodname { get; set; }
        public int genid { get; set; }
        public string referer { get; set; }
        public string generic { get; set; }
    }

}
