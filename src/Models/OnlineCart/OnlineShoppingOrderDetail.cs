using System.Web;

namespace belmedor.api.Belmedor.Models.OnlineCart
{
    /// <summary>
    /// An item of an online order as sp_OnlineShoppingOrderDetailInsert takes it: the cart line
    /// (TempCart1: user, product, quantity and price) under its order. The procedure's text is
    /// not in the code.
    /// </summary>
    public class OnlineShoppingOrderDetail : TempCart1
    {
        public int orderid { get; set; }
    }
}
