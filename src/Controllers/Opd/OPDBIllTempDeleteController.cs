/*
 * Clears a user's temporary OPD bill records by sending only the posted model's userid to the
 * delete procedure, then answers with an empty 200.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class OPDBIllTempDeleteController : ApiController
    {
        [HttpPost]
        public IHttpActionResult Post(temp_opdbillselect model)
        {
            DapperHelper.ExecuteStoredProcedure("sp_tmpOpdRecDelete", new { model.userid });
            return Ok();
        }
    }
}
