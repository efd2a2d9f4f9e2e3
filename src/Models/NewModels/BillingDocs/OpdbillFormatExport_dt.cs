/*
 * One bill row with billno, DateTime billdate, float price, billhstamt and totalprice, int patnid,
 * text creditparty and int branch.
 */
using System;


namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class OpdbillFormatExport_dt
    {
        public string billno { get; set; }
        public DateTime billdate { get; set; }
        public float price { get; set; }
        public float billhstamt { get; set; }
        /// <summary>
        /// Nothing here derives totalprice from price and billhstamt; whatever is assigned is kept.
        /// </summary>
        public float totalprice { get; set; }
        public int patnid { get; set; }
        public string creditparty { get; set; }
        public int branch { get; set; }
    }
}
