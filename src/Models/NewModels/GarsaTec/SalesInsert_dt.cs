using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A sale's header as sp_SalesInsert takes it. Neither that procedure's text nor any use of
    /// its members is in the code, so it carries no parameters.
    /// </summary>
    public class SalesInsert_dt
    {
    }
}
