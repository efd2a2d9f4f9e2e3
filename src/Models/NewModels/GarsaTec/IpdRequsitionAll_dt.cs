using System;
using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// The IPD requisition form: the patient and ward of the requisition and its medicine lines
    /// (details), which api/IpdRequisitonForm saves as a master and one detail per line.
    /// </summary>
    public class IpdRequsitionAll_dt
    {
        public string pcode { get; set; }
        public DateTime ddate { get; set; }
        public string pname { get; set; }
        public string address { get; set; }
        public string telephone { get; set; }
        public Nullable<DateTime> dob { get; set; }
        public string remarks { get; set; }
        public string patno { get; set; }
        public string bedno { get; set; }
        public string wardname { get; set; }
        public string referer { get; set; }
        public string req_no { get; set; }
        public string username { get; set; }
        public List<IpdRequistionDetail_dt> details { get; set; }
    }
}
