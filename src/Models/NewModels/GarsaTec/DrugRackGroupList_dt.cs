/*
 * Wraps a list of DrugRackGroupSelect_dt rows, each pairing an sn with a detail string.
 */
using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugRackGroupList_dt
    {
        public List<DrugRackGroupSelect_dt> Drugrackgroup { get; set; }
    }
}
