using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A row of the sales book view as sp_SalesViewAll returns it. Neither that procedure's
    /// text nor any use of its columns is in the code, so it names none.
    /// </summary>
    public class SalesBookAll_dt
    {
    }
}
