using System;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ChildHealthcard
{
    /// <summary>
    /// Birth details of a child for the health card, keyed by hospid.
    /// </summary>
    public class ChildHealthCard_dt
    {
        /// <summary>
        /// This is HospID argument as Hospital ID
        /// </summary>
        public int hospid { get; set; }
        /// <summary>
        /// This is dt_Date argument as a date to get Date 
        /// </summary>
        public DateTime ddate { get; set; }
        /// <summary>
        /// This is numeric_weightgram argument as a weight in gram
        /// </summary>
        public double weight_gram { get; set; }
        /// <summary>
        /// This is txt_MotherName argument is used as name of mother
        /// </summary>
        public string mother_name { get; set; }
        /// <summary>
        /// This is txt_FatherName argument as father name
        /// </summary>
        public string father_name { get; set; }
        /// <summary>
        /// This is cmd_NagarVDC Argument as a Nagar VDC 
        /// </summary>
        public string nagarvdc { get; set; }
        /// <summary>
        /// This is txt_NagarVDCSpecify argument as another name of Nagar VDC
        /// </summary>
        public string nagarvdc_specify { get; set; }
        /// <summary>
        /// This is txt_Ward as name of ward
        /// </summary>
        public string ward { get; set; }
        /// <summary>
        /// This is txt_TolJalaSadak as name of tole
        /// </summary>
        public string tole { get; set; }
        /// <summary>
        /// This is cmd_Referer as id of referer
        /// </summary>
        public int refid { get; set; }
        /// <summary>
        /// This is another name of refered
        /// </summary>
        public string referer { get; set; }
    }
}
