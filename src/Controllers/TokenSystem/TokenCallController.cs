/*
 * Lets a token display read one token row for window code W through sp_tokennumberselect1, and
 * mark a token as called through sp_tokennumberupdatecalled.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.opd;
using belmedor.api.Belmedor.Models.TokenSystem;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Description;
using static belmedor.api.Belmedor.Models.TokenSystem.TokenStationCenter;

namespace belmedor.api.Belmedor.Controllers.TokenSystem
{
    public class TokenCallController : ApiController
    {
        // GET: api/tokencall
        [HttpGet]
        public IHttpActionResult Get()
        {
            // Only the first returned row is sent. With no rows the response body is null.
            var record = DapperHelper.QueryStoredProcedure<tokenNumbers>("sp_tokennumberselect1", new { tokenwindowno = "W" }).FirstOrDefault();
            return Ok(record);
        }
        // POST: api/tokencall
        [HttpPost]
        public IHttpActionResult Post(int id)
        {
            // id is a simple type, so Web API binds it from the URI rather than from the request
            // body.
            DapperHelper.ExecuteStoredProcedure("sp_tokennumberupdatecalled", new {tokenid=id });
            return Ok();
        }
    }
}
