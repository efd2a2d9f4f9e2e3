/*
 * Ageing detail row: a numbered entry with DateTime ddate beside the string bs_date, invoice and
 * voucher numbers, naration text, a double amount, an int age and a double balance, tagged with a
 * userid.
 */
using System;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SupplierAgeingsSummary_dt
    {
        public int sn { get; set; }
        public DateTime ddate { get; set; }
        public string bs_date { get; set; }
        public string inv_no { get; set; }
        public string vr_no { get; set; }
        public string naration { get; set; }
        public double amount { get; set; }
        public int age { get; set; }
        public double balance { get; set; }
        public int userid { get; set; }
    }
}
