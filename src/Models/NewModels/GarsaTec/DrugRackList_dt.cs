/*
 * Wraps a list of DrugrackSelect_dt items under the single property Drugrack.
 */
using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugRackList_dt
    {
        public List<DrugrackSelect_dt> Drugrack { get; set; }
    }
}
