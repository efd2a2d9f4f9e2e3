/*
 * Manages user accounts held in the USERLIST and USERROLES tables through Web API endpoints.
 * Admins create and update users together with their role links, and GetUser returns one user with
 * its role ids. Passwords change either by a signed-in caller or through an emailed reset code.
 * Every password path hashes with CryptographyHelper.GenerateHash and the configured HashSalt and
 * compares hashes as strings, so all paths must keep the same salt. Resetting takes two calls in
 * order: GenerateResetPasswordCode stores a GUID code with the database time and mails a link,
 * then ResetCodeChangePassword accepts that code for one hour and clears it.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.Function;
using System;
using System.Linq;
using System.Net.Http;
using System.Transactions;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers
{
    public class AccountsController : ApiController
    {
        #region Constructors

        /// <summary>
        /// Every hash in this class comes from this one helper, so a stored hash can be matched
        /// only by recomputing it with the same helper and salt.
        /// </summary>
        private readonly CryptographyHelper _cryptographyHelper;

        public AccountsController()
        {
            _cryptographyHelper = new CryptographyHelper();
        }

        #endregion

        #region Create User
        /// <summary>
        /// Inserts the user and one USERROLES row per requested role inside one TransactionScope;
        /// if any statement throws, the scope is disposed without Complete and the enlisted inserts
        /// roll back.
        /// </summary>
        [HttpPost]
		[Route("api/accounts/createuser")]
        [Authorize(Roles = "admin")]
        public IHttpActionResult CreateUser(CreateUserModel model)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                //Create User

                int maxUserId = DapperHelper.QuerySqlStatment<int>("SELECT isnull(MAX(USERID),0) from USERLIST").SingleOrDefault();
                // The new id is the current maximum plus one; ISNULL turns an empty table into 0,
                // so the first user gets 1, and a maximum of 41 gives 42.
                int newUserID = maxUserId + 1;

                var hashedPassword = _cryptographyHelper.GenerateHash(model.Password, ConfigSettings.Current.HashSalt);
 
                var createUserStatement = @"INSERT INTO USERLIST (USERID, USERNAME, STATUS, LOGEDIN,  LOGINID, HASHPASSWORD, FIRSTNAME, LASTNAME, MOBILE, EMAIL, REFID)                                   
                                VALUES (@UserId, @Username, 'ACTIVE', 0, @LoginId, @HashPassword, @Firstname, @Lastname, @mobile, @email, @refid)
                                    ";
                // The user name is stored upper-cased as both USERNAME and LOGINID; ChangePassword
                // finds callers by upper-casing their identity name, so the two must stay in step.
                // STATUS starts as ACTIVE and LOGEDIN as 0 from the SQL itself.
                var param = new { UserId = newUserID, Username = model.Username.ToUpper(), LoginId = model.Username.ToUpper(), HashPassword = hashedPassword, Firstname = model.Firstname, Lastname = model.Lastname,mobile=model.MobileNumber,email =model.EmailAddress,refid=model.refid };

                DapperHelper.ExecuteSqlStatement(createUserStatement, param);

                //ADD USER ROLES
                foreach (var roleId in model.UserRoles)
                {
                    var addUserRolesStatement = @"INSERT INTO USERROLES (ROLEID, USERID)
                                            VALUES (@RoleId, @UserId)";

                    var param1 = new { RoleId = roleId, UserId = newUserID };

                    // model.UserRoles must not be null, since foreach over null throws; an empty
                    // list creates a user with no roles.
                    DapperHelper.ExecuteSqlStatement(addUserRolesStatement, param1);
                }

                // Commits only after the user row and every role row have been written.
                scope.Complete();
            }
            return Ok();
        }
        #endregion

        #region Get User
        /// <summary>
        /// Returns 404 when no USERLIST row has the id; otherwise returns the user and just the
        /// RoleId values of its USERROLES rows.
        /// </summary>
        [HttpGet]
		[Route("api/accounts/users/{id}")]
        public IHttpActionResult GetUser(int id)
        {
            var userStatement = "SELECT * FROM USERLIST WHERE UserId = @UserId";
            var user = DapperHelper.QuerySqlStatment<UserModel>(userStatement, new { UserId = id }).SingleOrDefault();

            if (user == null)
                return NotFound();

            var userRolesStatement = "SELECT * FROM USERROLES WHERE USERID = @UserId";
            var userroles = DapperHelper.QuerySqlStatment<RoleModel>(userRolesStatement, new { UserId = id });
            return Ok(new
            {
                User = user,
                Roles = userroles.Select(s => s.RoleId)
            });
        }
        #endregion

        #region Update User
        /// <summary>
        /// Changes only FIRSTNAME, LASTNAME, EMAIL and, optionally, the password hash, then makes
        /// the stored roles match model.UserRoles, all inside one TransactionScope.
        /// </summary>
        [HttpPost]
		[Route("api/accounts/users/{id}")]
        [Authorize(Roles = "admin")]
        public IHttpActionResult UpdateUser(int id, CreateUserModel model)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // An empty or null password becomes a null parameter, and ISNULL(@password,
                // hashpassword) then keeps the stored hash, so an update without a password leaves
                // the login unchanged.
                var hashedPassword = string.IsNullOrEmpty(model.Password) ? null : _cryptographyHelper.GenerateHash(model.Password, ConfigSettings.Current.HashSalt);
                //Update User
                var updateUserStatement = @"UPDATE USERLIST 
                                    SET  
                                    FIRSTNAME = @Firstname, LASTNAME = @Lastname, EMAIL = @Email, hashpassword=ISNULL(@password, hashpassword) WHERE USERID = @UserId";

                var param = new { UserId = id, Username = model.Username.ToUpper(), LoginId = model.Username.ToUpper(), Firstname = model.Firstname, Lastname = model.Lastname, Email = model.EmailAddress, Password=hashedPassword };

                DapperHelper.ExecuteSqlStatement(updateUserStatement, param);

                //Update User Roles
                var userRolesStatement = "SELECT * FROM USERROLES WHERE USERID = @UserId";
                // Both loops below compare against the roles stored before this update. With
                // stored roles {1, 2} and requested {2, 3}, the first loop inserts 3 and the
                // second deletes 1, leaving {2, 3}.
                var userroles = DapperHelper.QuerySqlStatment<RoleModel>(userRolesStatement, new { UserId = id });

                foreach (var roleId in model.UserRoles)
                {
                    if (!userroles.Any(a => a.RoleId == roleId))
                    {
                        var addUserRolesStatement = @"INSERT INTO USERROLES (ROLEID, USERID)
                                            VALUES (@RoleId, @UserId)";

                        var param1 = new { RoleId = roleId, UserId = id };

                        DapperHelper.ExecuteSqlStatement(addUserRolesStatement, param1);
                    }
                }

                //Get all unselected userroles
                foreach (var role in userroles)
                {
                    // Deletes each stored role that the request no longer lists.
                    if (!model.UserRoles.Any(a => a == role.RoleId))
                    {
                        var deleteUserRolesStatement = "DELETE FROM USERROLES WHERE ROLEID = @RoleId AND USERID = @UserId";

                        var param2 = new { RoleId = role.RoleId, UserId = id };

                        DapperHelper.ExecuteSqlStatement(deleteUserRolesStatement, param2);
                    }
                }


                // Reached only if every update, insert and delete ran without throwing.
                scope.Complete();
            }

            return Ok();
        }
        #endregion

        #region Generate Reset Password Code
        /// <summary>
        /// Looks up the user by email, stores a new reset code with its creation time, and mails a
        /// link that carries the code; returns 404 when no user has that email.
        /// </summary>
        [HttpPost]
		[Route("api/accounts/generateresetpasswordcode")]
        public IHttpActionResult GenerateResetPasswordCode(GenerateResetPasswordCodeModel model)
        {
            var userStatement = @"SELECT UserId FROM userlist WHERE EMAIL = @Email";

            var userId = DapperHelper.QuerySqlStatment<int>(userStatement, new { Email = model.Email }).FirstOrDefault();
            // FirstOrDefault on an int sequence yields 0 when nothing matches, so 0 means no user;
            // when several users share the email, the first row returned gets the code.
            if (userId == 0)
                return NotFound();

            var updateUserStatement = @"UPDATE USERLIST SET RESETPASSWORDCODE = @ResetPasswordCode, RESETPASSWORDCREATION =
                                    GETDATE() WHERE USERID = @UserId";

            // The new GUID overwrites any earlier code in the row, so only the latest link can be
            // used.
            var resetPasswordcode = Guid.NewGuid().ToString();
            DapperHelper.ExecuteSqlStatement(updateUserStatement, new { UserId = userId, ResetPasswordCode = resetPasswordcode });

            // The code is appended directly to the configured URL, so that setting must already
            // end with whatever the code should follow.
            var msg = ConfigSettings.Current.ChangePasswordAppFullUrl + resetPasswordcode;
            var sendEmail = new SendEmail();
            sendEmail.to = model.Email;
            sendEmail.displayname = ConfigSettings.Current.EmailFromDispaly;
            sendEmail.subject = "Password Reset";
            sendEmail.body= "Reset Password using this link: <a href=\"" + msg + "\">" + msg + "</a>";
            // EmailSend catches its own exceptions, so this endpoint returns Ok even when no mail
            // went out; the code stays stored either way.
            EmailSendFunction.EmailSend(sendEmail);

            return Ok();
        }
        #endregion

        #region Change Password
        /// <summary>
        /// Sets a new password for model.UserId; an empty password returns Ok without changing
        /// anything. Admins may change any user, while other callers may change only the row whose
        /// USERNAME equals their upper-cased identity name.
        /// </summary>
        [HttpPost]
		[Route("api/accounts/changepassword")]
        [Authorize(Roles = "admin, user, doctor")]
        public IHttpActionResult ChangePassword(ChangePasswordModel model)
        {
            if (!string.IsNullOrEmpty(model.Password))
            {
                if (model.UserId == 0)
                    return BadRequest("UserId must be present");

                if (!User.IsInRole("admin"))
                {
                    var callerUserId = DapperHelper.QuerySqlStatment<int>("SELECT USERID FROM USERLIST WHERE USERNAME = @Username", new { Username = (User.Identity.Name ?? string.Empty).ToUpper() }).FirstOrDefault();
                    // 0 means no row matched the caller's name, and that is refused the same way
                    // as a mismatched id.
                    if (callerUserId == 0 || callerUserId != model.UserId)
                        return Unauthorized();
                }

                var hashedPassword = _cryptographyHelper.GenerateHash(model.Password, ConfigSettings.Current.HashSalt);
                var currentHashedPassword = DapperHelper.QuerySqlStatment<string>("SELECT hashpassword FROM USERLIST WHERE UserId = @UserId", new { UserId = model.UserId }).SingleOrDefault();

                // This detects reuse only if GenerateHash returns the same hash for the same
                // password and salt. If model.UserId has no row, the current hash is null, the
                // check passes, and the UPDATE touches nothing but still returns Ok.
                if (hashedPassword.Equals(currentHashedPassword))
                    return BadRequest("New password cannot be same as current.");

                DapperHelper.ExecuteSqlStatement("UPDATE USERLIST SET HASHPASSWORD = @HashPassword WHERE USERID = @UserId", new { HashPassword = hashedPassword, UserId = model.UserId });
            }

            return Ok();
        }
        #endregion

        #region Change Password With Reset Code (Forgot Password)
        /// <summary>
        /// Open to anonymous callers: the reset code alone identifies the user, must be under one
        /// hour old, and is cleared when the password changes, so each code works once.
        /// </summary>
        [HttpPost]
		[Route("api/accounts/resetcodechangepassword")]
        [AllowAnonymous]
        public IHttpActionResult ResetCodeChangePassword(ChangePasswordModel model)
        {
            if (string.IsNullOrEmpty(model.Password))
                return BadRequest("Password is missing");

            if (string.IsNullOrEmpty(model.ResetPasswordCode))
                return BadRequest("Reset code is missing");

            // SingleOrDefault throws if two rows hold the same code, so at most one row is
            // expected for each GUID.
            var user = DapperHelper.QuerySqlStatment<UserModel>("SELECT * FROM USERLIST WHERE resetpasswordcode = @ResetPasswordCode", new { ResetPasswordCode = model.ResetPasswordCode }).SingleOrDefault();
            if (user == null)
                return NotFound();

            // A code created at 10:00 is accepted until 11:00 and refused after that. The creation
            // time comes from the database's GETDATE while this check uses the web server's
            // DateTime.Now, so the two clocks are expected to agree.
            if (user.ResetPasswordCreation < DateTime.Now.AddHours(-1))
                return BadRequest("Reset password code has expired.");

            var hashedPassword = _cryptographyHelper.GenerateHash(model.Password, ConfigSettings.Current.HashSalt);
            var currentHashedPassword = DapperHelper.QuerySqlStatment<string>("SELECT hashpassword FROM USERLIST WHERE UserId = @UserId", new { UserId = user.UserId }).SingleOrDefault();

            if (hashedPassword.Equals(currentHashedPassword))
                return BadRequest("New password cannot be same as current.");

            // The code and its creation time are cleared in the same statement that writes the new
            // hash, so a used code cannot be accepted again.
            DapperHelper.ExecuteSqlStatement("UPDATE USERLIST SET HASHPASSWORD = @HashPassword, resetpasswordcode = NULL, RESETPASSWORDCREATION = NULL WHERE USERID = @UserId", new { HashPassword = hashedPassword, UserId = user.UserId });

            return Ok();
        }
        #endregion
    }
}
