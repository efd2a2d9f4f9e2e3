using System.Web;

namespace belmedor.api.Belmedor.Models.OnlineCart
{
    /// <summary>
    /// An item of an online order as sp_OnlineShoppingOrderDetailInsert takes it. Neither that
    /// procedure's text nor any use of its members is in the code, so it carries no parameters.
    /// </summary>
    public class OnlineShoppingOrderDetail
    {
    }
}
