/*
 * Wraps a list of DrugDosesSelect_dt rows, each pairing sn with doses_name.
 */
using System.Collections.Generic;
using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    public class DrugDoseList_dt
    {
        public List<DrugDosesSelect_dt> Drugdoses { get; set; }
    }
}
