using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A sale's header as sp_SalesInsert takes it: the row of the sales table that sales_dt
    /// passes to the same procedure (api/SalesData).
    /// </summary>
    public class SalesInsert_dt : BelmedorDataImportExport.sales_dt
    {
    }
}
