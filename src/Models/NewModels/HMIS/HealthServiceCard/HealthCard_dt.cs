/*
 * A single plain record pairing hospid and a date with an int opd_reg_no and free-text complaint
 * and treatment, with no behaviour.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.HealthServiceCard
{
    public class HealthCard_dt
    {
        public int hospid { get; set; }
        public DateTime ddate { get; set; }
        public int opd_reg_no { get; set; }
        public string complain { get; set; }
        public string treatment { get; set; }
    }
}
