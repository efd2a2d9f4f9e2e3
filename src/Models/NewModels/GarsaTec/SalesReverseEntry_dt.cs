/*
 * Bundles the date, firm, fy, narration, userid, invoice numbers and remarks of a sales reverse
 * entry as settable properties.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SalesReverseEntry_dt
    {
        public DateTime ddate { get; set; }
        public int firm { get; set; }
        public string fy { get; set; }
        public string firmtype { get; set; }
        public string naration { get; set; }
        public int userid { get; set; }
        /// <summary>
        /// posted is a plain bool, so it reads false when unassigned.
        /// </summary>
        public bool posted { get; set; }
        public string inv_no { get; set; }
        public string cr_no { get; set; }
        public string billtime { get; set; }
        public string naration1 { get; set; }
        public string remarks { get; set; }
    }
}
