/*
 * Declares a flat row of integer counts, one property per service or investigation column, with no
 * behavior of its own.
 */
namespace belmedor.api.Belmedor.Controllers.hmis
{
    /// <summary>
    /// All 23 properties are int, so each starts at 0 and can never hold null; a count that is
    /// never set stays 0.
    /// </summary>
    public class hmis1_dt
    {
        public int inpatient { get; set; }
        public int service_days { get; set; }
        public int xray { get; set; }
        public int usg { get; set; }
        public int echo { get; set; }
        public int eeg { get; set; }
        public int ecg { get; set; }
        public int trademill { get; set; }
        public int ctscan { get; set; }
        public int mri { get; set; }
        public int endoscopy { get; set; }
        public int colonoscopy { get; set; }
        public int nuclear { get; set; }
        public int preventive { get; set; }
        public int lab { get; set; }
        public int other { get; set; }
        public int bronchoscopy { get; set; }
        public int mammogram { get; set; }
        public int cystoscopy { get; set; }
        public int dexa { get; set; }
        public int dtpa { get; set; }
        public int ect { get; set; }
        public int tms { get; set; }

    }
}
