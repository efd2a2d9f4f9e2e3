/*
 * Returns the department rows linked to a user, calling sp_userDepartByUserid with the user id
 * taken from the route.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using belmedor.api.Belmedor.Models.Usersystem;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Description;

namespace belmedor.api.Belmedor.Controllers.Usersystem
{
    public class UserDepartController : ApiController
    {
        [HttpGet]
        [Route("api/UserDepart/{userid}")]

        public IHttpActionResult Get(int userid)
        {
            // The route value is renamed to user_id to match the procedure's parameter. No rows
            // gives an empty list with status 200.
            List<UserDepart> records = DapperHelper.QueryStoredProcedure<UserDepart>("sp_userDepartByUserid", new { user_id=userid }).ToList();
            return Ok(records);
        }
    }
}
