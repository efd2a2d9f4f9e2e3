/*
 * Takes a DrugProductInfo body on POST, passes the whole object as parameters to
 * sp_drugproductinfoupdate, and replies with an empty 200 once the call returns.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Belmedor;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Belmedor
{
    public class DrugProductInfoController : ApiController
    {
        [HttpPost]
        [Route("api/DrugProductInfo")]
        public IHttpActionResult Post(DrugProductInfo model)
        {
            DapperHelper.ExecuteStoredProcedure("sp_drugproductinfoupdate", model);
            return Ok();
        }
    }
}
