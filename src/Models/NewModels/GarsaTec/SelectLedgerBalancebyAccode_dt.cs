/*
 * Holds one double balance, matching PartyBalance_dt field for field.
 */
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class SelectLedgerBalancebyAccode_dt
    {
        public double balance { get; set; }
    }
}
