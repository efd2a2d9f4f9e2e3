using System.Web;

namespace belmedor.api.Belmedor.Models.OnlineCart
{
    /// <summary>
    /// An item of an online order as sp_onlineShoppingOrderdetailSelectByUserid returns it: the
    /// cart line (TempCart: product, quantity and price), its order and its line number (sn),
    /// which api/OnlineShoppingOrderDetail takes to delete it.
    /// </summary>
    public class ShoppingOrderdetailSelectByUserid : TempCart
    {
        public int orderid { get; set; }
        public int sn { get; set; }
    }
}
