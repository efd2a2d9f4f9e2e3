/*
 * Removes one line from an online shopping order. The action is named Delete but is bound to HTTP
 * POST, and only the orderid and sn of the posted model reach the delete procedure.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.OnlineCart;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.OnlineCart
{
    public class OnlineShoppingOrderDetailController : ApiController
    {
        [HttpPost]
        [Route("api/OnlineShoppingOrderDetail")]
        public IHttpActionResult Delete(ShoppingOrderdetailSelectByUserid Model)
        {
            DapperHelper.ExecuteStoredProcedure("sp_onlineShoppingOrderdetailDelete", new { orderid = Model.orderid, sn = Model.sn });
            return Ok();
           
        }
    }
}
