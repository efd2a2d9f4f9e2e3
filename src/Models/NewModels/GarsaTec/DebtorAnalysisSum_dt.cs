/*
 * Totals row with seven double columns whose names match DebtorAnalysis_dt, without that class's
 * ac_code, particular, diff and userid.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DebtorAnalysisSum_dt
    {
        public double opening { get; set; }
        public double sales { get; set; }
        public double collect { get; set; }
        public double adjust { get; set; }
        public double closing { get; set; }
        public double isl { get; set; }
        public double esl { get; set; }
    }
}
