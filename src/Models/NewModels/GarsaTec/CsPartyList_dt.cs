/*
 * Wraps a list of CashPartyEntry_dt items under the single property Csparty.
 */
using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class CsPartyList_dt
    {
        public List<CashPartyEntry_dt> Csparty { get; set; }
    }
}
