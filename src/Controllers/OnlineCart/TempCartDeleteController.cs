/*
 * Deletes one temporary cart row. The action is bound to POST at api/TempCartDelete, and only the
 * id of the posted TempCart is passed to the delete procedure.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.OnlineCart;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.OnlineCart
{
    public class TempCartDeleteController : ApiController
    {
        [HttpPost]
        [Route("api/TempCartDelete")]
        public IHttpActionResult Delete(TempCart Model)
        {
            DapperHelper.ExecuteStoredProcedure("sp_temp_online_cartDelete", new { id = Model.id });
            return Ok();
        }
    }
}
