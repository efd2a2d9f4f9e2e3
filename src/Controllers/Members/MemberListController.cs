/*
 * Returns members from the sp_memberselect stored procedure, either for the hospid taken from the
 * route or, on the bare route, with hospid 0.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using Newtonsoft.Json;

namespace Belmedor.Api.Belmedor.Controllers.Members
{
    public class MemberListController : ApiController
    {

        [HttpGet]
        [Route("api/MemberList/{hospid}")]
        public IHttpActionResult Get(int hospid)
        {
            var result = DapperHelper.QueryStoredProcedure<Member_dt>("sp_memberselect", new { hospid = hospid });
            return Ok(result);
        }


        [HttpGet]
        [Route("api/MemberList")]
        public IHttpActionResult Get()
        {
            // Sends hospid 0 through the same procedure as the route above; what 0 selects is
            // decided inside sp_memberselect.
            var result = DapperHelper.QueryStoredProcedure<Member_dt>("sp_memberselect", new { hospid = 0 });
            return Ok(result);
        }

    }
}
