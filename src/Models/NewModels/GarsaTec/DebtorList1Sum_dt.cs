/*
 * Totals shape whose six double fields share names with the amount fields of DebtorList1Select_dt.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DebtorList1Sum_dt
    {
        public double opening { get; set; }
        public double open1 { get; set; }
        public double debit { get; set; }
        public double credit { get; set; }
        public double bal { get; set; }
        public double balance { get; set; }
    }
}
