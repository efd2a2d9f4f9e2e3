/*
 * Posts an automatic OPD record entry by passing the whole model to its procedure, then answers
 * with an empty 200.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class OpdRecController : ApiController
    {
        [HttpPost]
        [Route("api/OpdRec/Insert")]
        public IHttpActionResult Post(opdrecAuto_dt model)
        {
            DapperHelper.ExecuteStoredProcedure("sp_OPDRecPostAuto", model);
            return Ok();
        }
    }
}
