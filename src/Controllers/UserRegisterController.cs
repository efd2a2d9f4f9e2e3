/*
 * Registers users into USERLIST and USERROLES, and lets clients check whether a login id is
 * already taken. Post checks the username first. Under a static lock it then computes the next
 * USERID as MAX(USERID)+1, hashes the password with the configured salt and inserts the user.
 * After the lock it inserts a role row for the same id. The lock serializes registrations only
 * within this process.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using System;
using System.Linq;
using System.Net;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers
{
    public class UserRegisterController : ApiController
    {
        private readonly CryptographyHelper _cryptographyHelper;
        /// <summary>
        /// Static so every controller instance shares the same lock, since Web API creates a new
        /// controller per request.
        /// </summary>
        private static readonly object _registerLock = new object();

        public UserRegisterController()
        {
            _cryptographyHelper = new CryptographyHelper();
        }

        /// <summary>
        /// Returns true when sp_UserlistLoginIdCheck yields at least one row for id. The number of
        /// rows returned decides the answer, not the value inside them.
        /// </summary>
        private bool alreadyCheck(string id)
        {
            bool result = false;
            int count = DapperHelper.QueryStoredProcedure<int>("sp_UserlistLoginIdCheck", new { id }).ToList().Count();

            if (count == 0)
            {
                result = false;
            }
            else {
                result = true;
            }
            return result;
        }

        [HttpGet]
        [Route("api/UserExists/{id}")]
        public IHttpActionResult Get(string id)
        {
            bool result = alreadyCheck(id);

            return Ok(result);

        }

        [HttpPost]
        public IHttpActionResult Post(UserRegisterModel model)
        {
            bool result = alreadyCheck(model.Username);
            if (result)
            {
                string msg = string.Format("Username  {0} already Exists", model.Username);
                // A taken username ends the request with 400 and the message text, before any id
                // is allocated.
                return Content(HttpStatusCode.BadRequest, msg);
            }
                //insert userlist 
                string SQL = @"SELECT isnull(MAX(USERID),0) from USERLIST";
                int user_ID;
                // Reading the maximum id and inserting inside one lock keeps two requests in this
                // process from getting the same id. For example, with a maximum of 41 the first
                // request gets 42, and the next one sees 42 and gets 43.
                lock (_registerLock)
                {
                // isnull(...,0) turns an empty table into 0, so the first user gets id 1.
                int max = DapperHelper.QuerySqlStatment<int>(SQL, null).SingleOrDefault();
                user_ID = max + 1;

                // The stored hash depends on ConfigSettings.Current.HashSalt, so changing that
                // salt stops existing passwords from matching.
                string PasswordHash = _cryptographyHelper.GenerateHash(model.Password, ConfigSettings.Current.HashSalt);

                string userList = @"INSERT INTO USERLIST (USERID, USERNAME, STATUS, LOGEDIN,  LOGINID, HASHPASSWORD, FIRSTNAME, LASTNAME, MOBILE, EMAIL, ADDRESS, REFID, online_user)                                   
                                VALUES (@UserId, @Username, 'ACTIVE', 0, @LoginId, @HashPassword, @Firstname, @Lastname, @mobile, @email, @address, @refid, 1 )
                                    ";
                // Username and LoginId both hold the upper-cased username, so names that differ
                // only in case store the same value.
                var ListParam = new
                {
                    UserId = user_ID,
                    Username = model.Username.ToUpper(),
                    LoginId = model.Username.ToUpper(),
                    HashPassword = PasswordHash,
                    Firstname = model.Firstname,
                    Lastname = model.Lastname,
                    mobile = model.MobileNumber,
                    email = model.EmailAddress,
                    address = model.Address,
                    refid = model.refid,
                };
            DapperHelper.ExecuteSqlStatement(userList, ListParam, null);
                }

                //insert in userroles
                string userRolesSql = @"INSERT INTO USERROLES (ROLEID, USERID)
                                            VALUES (@RoleId, @UserId)";

                var UserRolesParam = new
                {
                    RoleId = 2,// without admin authorization,we should set role as a regular user 
                    UserId = user_ID
                };

                // Uses the user_ID assigned inside the lock, so the role row points at the user
                // just inserted.
                DapperHelper.ExecuteSqlStatement(userRolesSql, UserRolesParam, null);

                return Ok();
            

        }
    }
}
