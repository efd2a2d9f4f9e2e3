/*
 * A small data class holding, for one hospid, two medicine dates as nullable DateTime? with their
 * times kept apart as strings, so date and time are never joined or checked here.
 */
using System;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.HMIS.MedicalAbortionClientCard
{
    public class MedicalAbortion_dt
    {
        public int hospid { get; set; }
        public DateTime? mifepristone_date { get; set; }
        public string mifepristone_time { get; set; }
        public string misoprostol_location { get; set; }
        public DateTime? misoprostol_date { get; set; }
        public string misoprostol_time { get; set; }
        public bool painkiller { get; set; }
    }
}
