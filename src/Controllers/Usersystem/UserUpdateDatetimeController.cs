/*
 * Lets callers in the admin, user or doctor roles write and read a user's update date-time. The
 * write goes through sp_userlistUpdateDateTime and the read through
 * sp_userlistUpdateDateTimeSelect. Both actions return whatever rows the procedure yields, mapped
 * onto UserUpdateDatetime_dto.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using belmedor.api.Belmedor.Models.Usersystem;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Usersystem
{
    public class UserUpdateDatetimeController : ApiController
    {

        [HttpPost]
        [Route("api/UserUpdateDatetime")]
        [Authorize(Roles = "admin, user, doctor")]
        public IHttpActionResult Post(UserUpdateDatetime_dto model)
        {

            // The posted DTO is the parameter object. The rows the procedure returns are sent back
            // instead of a plain acknowledgement.
            List<UserUpdateDatetime_dto> records = DapperHelper.QueryStoredProcedure<UserUpdateDatetime_dto>("sp_userlistUpdateDateTime",model).ToList();

            return Ok(records);
        }

        [HttpGet]
        [Route("api/UserUpdateDatetime/{userid}")]
        [Authorize(Roles = "admin, user, doctor")]
        public IHttpActionResult Get(int userid)
        {
            // The route's userid is renamed to user_id to match the procedure's parameter.
            List<UserUpdateDatetime_dto> records = DapperHelper.QueryStoredProcedure<UserUpdateDatetime_dto>("sp_userlistUpdateDateTimeSelect",new { user_id = userid }).ToList();
           
            return Ok(records);

        }
 
    }
}
