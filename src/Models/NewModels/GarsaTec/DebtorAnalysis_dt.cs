/*
 * Account row keyed by ac_code, with the same seven double columns as DebtorAnalysisSum_dt plus
 * diff and a userid, all plain settable properties.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DebtorAnalysis_dt
    {
        public int ac_code { get; set; }
        public string particular { get; set; }
        public double opening { get; set; }
        public double sales { get; set; }
        public double collect { get; set; }
        public double adjust { get; set; }
        public double closing { get; set; }
        public double isl { get; set; }
        public double esl { get; set; }
        public double diff { get; set; }
        public int userid { get; set; }
    }
}
