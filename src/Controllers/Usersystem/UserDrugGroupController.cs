/*
 * Reads, adds and clears a user's drug-group assignments by passing requests straight to stored
 * procedures. GET uses sp_userdruggroupselect, the plain POST uses sp_userdruggroupInsert, and the
 * SelectClearAll POST uses sp_user2DrugGroupSelectAllDelete.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Usersystem;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Usersystem
{
    public class UserDrugGroupController : ApiController
    {
        [HttpGet]
        [Route("api/UserDrugGroup")]
        public IHttpActionResult Get(int userid)
        {
            // userid has no route placeholder, so it comes from the query string, as in
            // api/UserDrugGroup?userid=5.
            var records = DapperHelper.QueryStoredProcedure<UserDrugGroupList>("sp_userdruggroupselect", new { user_id=userid });

            return Ok(records);
        }
        [HttpPost]
        [Route("api/UserDrugGroup")]
        public IHttpActionResult Post(UserDrugGroup user)
        {
            // to insert userdruggroup
            DapperHelper.ExecuteStoredProcedure("sp_userdruggroupInsert", user);
            return Ok();
        }

        [HttpPost]
        [Route("api/UserDrugGroup/SelectClearAll")]
        public IHttpActionResult DeleteAll(SelectClearAll user)
        {
            // The posted object itself is the parameter object for the procedure.
            DapperHelper.ExecuteStoredProcedure ("sp_user2DrugGroupSelectAllDelete", user);

            return Ok();
        }

    }
}
