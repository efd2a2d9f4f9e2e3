using System.Web;

namespace belmedor.api.Belmedor.Models.OnlineCart
{
    /// <summary>
    /// An item of an online order as sp_onlineShoppingOrderdetailSelectByUserid returns it: the
    /// order and the item's line number (sn), which api/OnlineShoppingOrderDetail takes to
    /// delete it.
    /// </summary>
    public class ShoppingOrderdetailSelectByUserid
    {
        public int orderid { get; set; }
        public int sn { get; set; }
    }
}
