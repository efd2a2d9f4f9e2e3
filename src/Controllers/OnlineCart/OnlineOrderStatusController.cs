/*
 * Serves both reading and changing order status on the single route api/OnlineOrderStatus. GET
 * runs a select procedure with no parameters, and POST passes the bound OnlineOrderStatus body as
 * the update procedure's parameter object.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.OnlineCart;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.OnlineCart
{
    public class OnlineOrderStatusController : ApiController
    {
        [HttpGet]
        [Route("api/OnlineOrderStatus")]
        public IHttpActionResult Get()
        {
            var result = DapperHelper.QueryStoredProcedure<OnlineShoppingOrderStatus>(@"sp_OrderStatusSelect");
            return Ok(result);
        }
        [HttpPost]
        [Route("api/OnlineOrderStatus")]
        public IHttpActionResult Post(OnlineOrderStatus Model)
        {
            // Nothing is read back from the procedure, so the caller gets an empty 200 OK, or a
            // 500 if the call throws.
            DapperHelper.ExecuteStoredProcedure("sp_OnlineShoppingOrderStatusUpdate", Model);
            return Ok();
        }

    }
}
