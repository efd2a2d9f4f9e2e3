/*
 * Returns the drug groups that sp_druggroupselect yields for the given grpid, passing the
 * procedure result straight back as JSON.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Belmedor;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Belmedor
{
    public class DrugGroupController : ApiController
    {
        [HttpGet]
        [Route("api/DrugGroup")]
        public IHttpActionResult Get(int grpid, string search)
        {
            var result = DapperHelper.QueryStoredProcedure<Druggroup>("sp_druggroupselect", new { grpid });
            return Ok(result);
        }
    }
}
