/*
 * Web API actions for the list of companies linked to a user, backed by stored procedures through
 * DapperHelper. Two GET actions read the links with different procedures and result types. One
 * POST inserts a link from the posted model, and another POST clears links.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.Usersystem;
using belmedor.api.Belmedor.Models.Usersystem.ViewModel;
using System.Web.Http;

namespace Belmedor.Api.Belmedor.Controllers.Usersystem
{
    public class UserCmplistController : ApiController
    {
        [HttpGet]
        [Route("api/UserCmplist")]

        public IHttpActionResult Get(int userid, int compcode)
        {
            // Only userid is sent. compcode has no default, so a request without it won't match
            // this action.
            var response = DapperHelper
                .QueryStoredProcedure<UserCmplist>("sp_user2cmplistSelect", new
                {
                    userid = userid
                });

            return Ok(response);
        }
        [HttpGet]
        [Route("api/UserCmplistUserid")]

        public IHttpActionResult Get(int userid)
        {
            // Uses a different procedure and a different result type from the other GET action,
            // though both are keyed on userid alone.
            var user = DapperHelper
                .QueryStoredProcedure<usercmplistlist>("sp_usercmplist", new
                {
                    userid = userid
                });

            return Ok(user);
        }
        [HttpPost]
        [Route("api/UserCmplist")]
        public IHttpActionResult Post([FromBody] UserCmplist user)
        {

            // The posted UserCmplist is used as the parameter object, so the procedure receives
            // the body's values as they were bound.
            DapperHelper
                .ExecuteStoredProcedure("sp_user2cmplistInsert", user);


            return Ok();
        }
        [HttpPost]
        [Route("api/UserCmplist/SelectClearAll")]
        public IHttpActionResult DeleteAll([FromBody] SelectClearAll user)
        {

            // Deletion is exposed as a POST, with the SelectClearAll body as parameters. The empty
            // 200 reports nothing about which rows changed.
            DapperHelper
                .ExecuteStoredProcedure("sp_user2cmplistSelectAllDelete", user);


            return Ok();
        }
    }
}
