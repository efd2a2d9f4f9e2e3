/*
 * Holds one double named tbalance, not balance as in the ledger type.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SelectOpbalBalancebyAccode_dt
    {
        public double tbalance { get; set; }
    }
}
