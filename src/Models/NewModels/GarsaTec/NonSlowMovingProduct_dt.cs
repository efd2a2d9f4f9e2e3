/*
 * Product movement row with balance, opening, purch, p_return, s_return, xces, adj and sales as
 * doubles, plus lastdate and an int days. No field is computed here, so balance and days hold
 * whatever the filling code set.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class NonSlowMovingProduct_dt
    {
        public string compname { get; set; }
        public int md_code { get; set; }
        public string product { get; set; }
        public string pack { get; set; }
        public double balance { get; set; }
        public double opening { get; set; }
        public double purch { get; set; }
        public double p_return { get; set; }
        public double s_return { get; set; }
        public double xces { get; set; }
        public double adj { get; set; }
        public double sales { get; set; }
        public DateTime lastdate { get; set; }
        public int days { get; set; }
    }
}
