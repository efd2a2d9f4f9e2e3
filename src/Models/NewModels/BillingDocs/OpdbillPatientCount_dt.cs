/*
 * Pairs a patient's hospid and pname with an int cnt and a float net.
 */
namespace belmedor.api.Belmedor.Models.NewModels.BillingDocs
{
    public class OpdbillPatientCount_dt
    {
        public int hospid { get; set; }
        public string pname { get; set; }
        public int cnt { get; set; }
        public float net { get; set; }
    }
}
