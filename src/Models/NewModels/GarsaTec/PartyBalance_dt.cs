/*
 * Holds one double balance, the same shape as SelectLedgerBalancebyAccode_dt.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class PartyBalance_dt
    {
        public double balance { get; set; }
    }
}
