/*
 * Body bound by OnlineOrderStatusController.Post and handed whole as the parameter object of the
 * order status update procedure.
 */
using System.Web;

namespace belmedor.api.Belmedor.Controllers.OnlineCart
{
    public class OnlineOrderStatus
    {
        public int orderid { get; set; }
        public int serial { get; set; }
        public int userid { get; set; }
        public int delivery_userid { get; set; }
    }
}
