using System.Web;

namespace belmedor.api.Belmedor.Models.OnlineCart
{
    /// <summary>
    /// An online order as sp_onlineShoppingOrderInsert takes it (the procedure answers the new
    /// orderid). Neither that procedure's text nor any use of its members is in the code, so it
    /// carries no parameters.
    /// </summary>
    public class OnlineShoppingOrder
    {
    }
}
