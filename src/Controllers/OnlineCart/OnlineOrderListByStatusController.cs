/*
 * Returns online shopping orders for one status code. The required status query parameter is sent
 * as the procedure's status parameter, and the rows come back mapped to OnlineShoppingOrder1 in a
 * 200 response.
 */
using System.Net.Http;
using System.Web;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.OnlineCart;

namespace belmedor.api.Belmedor.Controllers.OnlineCart
{
    public class OnlineOrderListByStatusController : ApiController
    {
        [HttpGet]
        [Route("api/OnlineOrderListByStatus")]
        public IHttpActionResult Get(int status)
        {
            var obj = DapperHelper.QueryStoredProcedure<OnlineShoppingOrder1>(@"sp_onlineShoppingOrderSelectByStatus", new { status = status });
            return Ok(obj); ;
        }
    }
}
