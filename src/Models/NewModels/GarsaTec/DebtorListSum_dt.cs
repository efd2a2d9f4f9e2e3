/*
 * Three double totals; net is a stored value, not computed here from debit and credit.
 */
namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DebtorListSum_dt
    {
        public double debit { get; set; }
        public double credit { get; set; }
        public double net { get; set; }
    }
}
