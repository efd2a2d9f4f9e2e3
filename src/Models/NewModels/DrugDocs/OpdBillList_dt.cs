/*
 * Wraps a list of OpdBill_dt rows, a type nested in OpdbillByIdController, and holds one string
 * inv_no.
 */
using System.Collections.Generic;
using static belmedor.api.Belmedor.Controllers.Opd.OpdbillByIdController;

namespace belmedor.api.Belmedor.Models.NewModels.DrugDocs
{
    public class OpdBillList_dt
    {
        public List<OpdBill_dt> Opdbill { get; set; }
    }

    public class OpdBillDelete_dt
    {
        public string inv_no { get; set; }
    }
}
