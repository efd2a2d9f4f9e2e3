/*
 * Ageing row for a party: a dated entry (DateTime ddate and tran_date beside the strings bs_date
 * and bs_tran_date), an invoice number, a net amount and age, four limit columns with a total, and
 * the markers sn, id and tag.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class PartyAgeing_dt
    {
        public int serial { get; set; }
        public string particular { get; set; }
        public string type { get; set; }
        public int pt_code { get; set; }
        public int comp_code { get; set; }
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public DateTime tran_date { get; set; }
        public string bs_tran_date { get; set; }
        public string inv_no { get; set; }
        /// <summary>
        /// net is float while limit1 to limit4 and total are double, so arithmetic mixing them
        /// widens net to double.
        /// </summary>
        public float net { get; set; }
        public int age { get; set; }
        public string note { get; set; }
        public string compname { get; set; }
        public double limit1 { get; set; }
        public double limit2 { get; set; }
        public double limit3 { get; set; }
        public double limit4 { get; set; }
        public double total { get; set; }
        public int sn { get; set; }
        public int id { get; set; }
        public bool tag { get; set; }
    }
}
