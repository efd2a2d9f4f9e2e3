/*
 * Carries one flat row of a sales return report as public get/set properties with no logic, keyed
 * by cr_no rather than inv_no.
 */
using System;
using System.Web;



namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SalesReturnReport_dt
    {
        public string billingmode { get; set; }
        public string paymode { get; set; }
        /// <summary>
        /// amount, discount and net are Single, while rate and cc are Double, so results copied
        /// between them can lose precision.
        /// </summary>
        public Single amount { get; set; }
        public Single discount { get; set; }
        public Single net { get; set; }
        public string totalamountinwords { get; set; }
        public string username { get; set; }
        /// <summary>
        /// ddate is a value type and reads as DateTime.MinValue when unassigned.
        /// </summary>
        public DateTime ddate { get; set; }
        public string cr_no { get; set; }
        public string billtime { get; set; }
        public int md_code { get; set; }
        /// <summary>
        /// qty and free are int, so fractional quantities can't be held.
        /// </summary>
        public int qty { get; set; }
        public int free { get; set; }
        public Double rate { get; set; }
        public Double cc { get; set; }
        public string prodname { get; set; }
        public string unit { get; set; }
        public string batch { get; set; }
        public string month { get; set; }
        public int year { get; set; }
        public string note { get; set; }
        public string bs_date { get; set; }
        public string firmname { get; set; }
        public string regno { get; set; }
        public string groupname { get; set; }
        public string ref_no { get; set; }
        public string particular { get; set; }
    }
}
