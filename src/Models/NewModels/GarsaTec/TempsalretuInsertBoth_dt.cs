using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A sales return as sp_TempSalesReturnInsertBoth takes it. Neither that procedure's text
    /// nor any use of its members is in the code, so it carries no parameters.
    /// </summary>
    public class TempsalretuInsertBoth_dt
    {
    }
}
