/*
 * Reads, adds and clears a user's generic assignments through stored procedures. GET uses
 * sp_usergenericselect, the plain POST uses sp_usergenericInsert, and the SelectClearAll POST uses
 * sp_user2GenericSelectAllDelete.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Usersystem;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Usersystem
{
    public class UserGenericController : ApiController
    {
        [HttpGet]
        [Route("api/UserGeneric")]
        public IHttpActionResult Get(int userid)
        {
            // userid is taken from the query string, as in api/UserGeneric?userid=5, and is
            // renamed to user_id for the procedure.
            var records = DapperHelper.QueryStoredProcedure<UserGenericList>("sp_usergenericselect", new { user_id=userid }) ;

            return Ok(records);
        }
        [HttpPost]
        [Route("api/UserGeneric")]
        public IHttpActionResult Post(UserGeneric user)
        {
            DapperHelper.ExecuteStoredProcedure("sp_usergenericInsert", user);
            return Ok();
        }

        [HttpPost]
        [Route("api/UserGeneric/SelectClearAll")]
        public IHttpActionResult DeleteAll(SelectClearAll user)
        {
            // The posted SelectClearAll object is used directly as the procedure's parameter
            // object.
            DapperHelper.ExecuteStoredProcedure("sp_user2GenericSelectAllDelete", user);

            return Ok();
        }
    }
}
