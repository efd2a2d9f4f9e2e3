/*
 * Reads and updates user-list records through stored procedures: by id, by free-text search, by
 * role, and a personal-details update from a posted UserList.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using belmedor.api.Belmedor.Models.Usersystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.Http.Description;

namespace belmedor.api.Belmedor.Controllers.Usersystem
{
    public class UserListController : ApiController
    {
        [HttpGet]
        public IHttpActionResult Get(int id)
        {
            // Even a lookup by id returns a list; no match gives an empty list rather than 404.
            List<UserList> records = DapperHelper.QueryStoredProcedure<UserList>("sp_userlistbyid", new { user_id = id, }).ToList();
            return Ok(records);
        }
        [HttpPost]
        [Route("api/UserList")]
        public IHttpActionResult Post(UserList user)
        {
            // The birthday is estimated from age in whole 365-day years counted back from now,
            // ignoring leap days. For example, age 30 subtracts 10950 days from the current date
            // and time.
            DateTime birthday = System.DateTime.Now.AddDays(-(user.age * 365));

            // The anonymous object's property names are the procedure's parameter names. Sex goes
            // in as item, the birthday as generic, blood group as drugGp, medical condition as
            // supplierGp and the ID card number as nodiscount.
            DapperHelper.ExecuteStoredProcedure("sp_userlistupdate",
                    new
                    {
                        item = user.sex,
                        generic = birthday,
                        drugGp = user.bloodgroup,
                        supplierGp = user.medical_condition,
                        nodiscount = user.idcardno,
                        userid = user.UserId,

                    });

            return Ok();
        }

        [HttpGet]
        [Route("api/UserList")]
        [ResponseType(typeof(UserList))]
        public IHttpActionResult Get(string search ="")
        {
            List<UserList> records = DapperHelper.QueryStoredProcedure<UserList>("sp_userlistselect", new { search = search }).ToList();
            return Ok(records);
        }

        // to get supervisor list from database
        [HttpGet]
        [Route("api/UserList/ListByRole/{roleid}")]
        [ResponseType(typeof(UserList))]

        public IHttpActionResult Supervisor(int roleid)
        {
            // Returns the users holding the role id in the route. Clients reach this through the
            // ListByRole route; the method name Supervisor is not part of it.
            List<UserList> records = DapperHelper.QueryStoredProcedure<UserList>("sp_UserlistbyRoleId", new { roleid = roleid }).ToList();

            return Ok(records);
        }
    }
}
