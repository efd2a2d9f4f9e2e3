/*
 * Holds the requisition master that sp_IpdRequisitionMaster stores; IpdRequsitionAll_dt extends it
 * with the medicine lines for the form.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The requisition master as sp_IpdRequisitionMaster takes it; particular holds the ward name.
    /// </summary>
    public class IpdRequistion_dt
    {
        public string pcode { get; set; }
        public DateTime ddate { get; set; }
        public string pname { get; set; }
        public string address { get; set; }
        public string telephone { get; set; }
        /// <summary>
        /// dob is nullable, so a requisition can be saved without a birth date, while ddate always
        /// carries one.
        /// </summary>
        public Nullable<DateTime> dob { get; set; }
        public string remarks { get; set; }
        public string patno { get; set; }
        public string bedno { get; set; }
        public string particular { get; set; }
        public string referer { get; set; }
        public string req_no { get; set; }
        public string username { get; set; }
    }
}
