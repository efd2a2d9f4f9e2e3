/*
 * Holds one invoice row with its money fields and dates as plain settable properties.
 */
using System;
using System.Web;


namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SalesEntryReverseCheck_dt
    {
        public string particular { get; set; }
        public DateTime startdate { get; set; }
        public DateTime ddate { get; set; }
        public string inv_no { get; set; }
        public int pt_code { get; set; }
        /// <summary>
        /// The money fields here are Single, so each keeps only about seven significant digits.
        /// </summary>
        public Single amount { get; set; }
        public Single discount { get; set; }
        public Single vat { get; set; }
        public Single freight { get; set; }
        public Single net { get; set; }
    }
}
