using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A sales return line of a user session as sp_TempSalesReturnInsertBoth takes it: the
    /// tsalretuDet line of TempsalretuInsert_dt.
    /// </summary>
    public class TempsalretuInsertBoth_dt : TempsalretuInsert_dt
    {
    }
}
