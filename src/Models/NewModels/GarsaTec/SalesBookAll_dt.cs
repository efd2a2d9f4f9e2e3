using System.Web;

namespace belmedor.api.Belmedor.Models.NewModels.GarsaTec
{
    /// <summary>
    /// A row of the sales book view as sp_SalesViewAll returns it: the sales book row of
    /// SalesRegisterSelect_dt.
    /// </summary>
    public class SalesBookAll_dt : SalesRegisterSelect_dt
    {
    }
}
