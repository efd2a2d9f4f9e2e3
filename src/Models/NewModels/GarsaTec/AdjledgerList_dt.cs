using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// Wrapper so a whole ledger list can be posted or returned as one body; the list is null
    /// unless the JSON supplies it.
    /// </summary>
    public class AdjledgerList_dt
    {
        public List<AdjLedger_dt> Adjledger { get; set; }
    }

    /// <summary>
    /// An adjustment ledger row of the list. No code reads or sets its columns, so it names none.
    /// </summary>
    public class AdjLedger_dt
    {
    }
}
