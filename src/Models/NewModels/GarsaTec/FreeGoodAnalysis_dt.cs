/*
 * Product row with int free quantities and float values for out and in; float keeps about seven
 * significant digits.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class FreeGoodAnalysis_dt
    {
        public string compname { get; set; }
        public int md_code { get; set; }
        public string prodname { get; set; }
        public int out_free { get; set; }
        public float out_value { get; set; }
        public int in_free { get; set; }
        public float in_value { get; set; }
    }
}
