/*
 * Calls the accounts endpoints over HTTP and checks the response codes and bodies, the SQL
 * statements and parameters the back end sent, and, for reset codes, the mail that went out. Each
 * test starts its logs before it calls. A refusal is proved by the absence of any UPDATE batch, so
 * a refused request may still read data but must not write any.
 */
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Xunit;

namespace Backend.Tests;

/// <summary>
/// User accounts (api/accounts/*). The users, roles and reset codes they read are the rows of
/// stubs/SqlServer/rows/P1.json: user 3 (RAM, ram@localhost, password same-pass, roles 1 and 2, signs in
/// with the role user, reset code code-valid), an expired reset code code-old, and 7 as the highest user id.
/// </summary>
public class P1AccountsTests
{
    /// <summary>
    /// Hash assertions pass only while this matches the back end's hashing and configured salt:
    /// SHA-256 of the password with the salt appended, in Base64.
    /// </summary>
    private static string Hash(string password) =>
        Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(password + "belmedor-local-salt")));

    /// <summary>
    /// Because of Single, each use also asserts that exactly one logged call's batch starts with
    /// the text; no match or two matches throw. A call with no batch counts as the empty string.
    /// </summary>
    private static JsonObject Batch(SqlLog log, string start) =>
        log.Calls().Single(c => ((string)c["batch"] ?? "").StartsWith(start))["params"].AsObject();

    [Fact]
    public void CreateUserAddsTheUserAndItsRolesUnderTheNextUserId()
    {
        var log = SqlLog.Start();
        var response = Api.Post("api/accounts/createuser", new
        {
            Username = "sita", Password = "pw1", Firstname = "Sita", Lastname = "Rai",
            MobileNumber = "9800000000", EmailAddress = "sita@localhost", refid = 4, UserRoles = new[] { 1, 3 },
        }, signedIn: true);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var user = Batch(log, "INSERT INTO USERLIST");
        // The highest user id in the rows is 7, so the new user gets 7 + 1 = 8.
        Assert.Equal(8, (int)user["UserId"]);
        // The user name is stored upper-cased, so sita becomes SITA, in both Username and LoginId.
        Assert.Equal("SITA", (string)user["Username"]);
        Assert.Equal("SITA", (string)user["LoginId"]);
        Assert.Equal(Hash("pw1"), (string)user["HashPassword"]);
        var roles = log.Calls().Where(c => ((string)c["batch"] ?? "").StartsWith("INSERT INTO USERROLES")).Select(c => c["params"]).ToList();
        // There is one INSERT per selected role, in the order given.
        Assert.Equal(new[] { 1, 3 }, roles.Select(r => (int)r["RoleId"]));
        Assert.All(roles, r => Assert.Equal(8, (int)r["UserId"]));
    }

    [Fact]
    public void CreateUserNeedsTheAdminRole()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.Unauthorized, Api.Post("api/accounts/createuser", new { Username = "x", Password = "y", UserRoles = new[] { 1 } }).StatusCode);
        // The log is empty because the refusal comes before any SQL, lookups included.
        Assert.Empty(log.Calls());
    }

    [Fact]
    public void GetUserAnswersTheUserWithItsRoleIdsButNotItsSecrets()
    {
        var json = Api.Get("api/accounts/users/3").Json();
        Assert.Equal("RAM", (string)json["User"]["Username"]);
        Assert.Equal("ram@localhost", (string)json["User"]["Email"]);
        // The stored hash and reset code must be absent from the answer or null.
        Assert.Null(json["User"]["hashpassword"]);
        Assert.Null(json["User"]["ResetPasswordCode"]);
        Assert.Equal(new[] { 1, 2 }, json["Roles"].AsArray().Select(r => (int)r));
        // No row has user id 99, so the answer is 404.
        Assert.Equal(HttpStatusCode.NotFound, Api.Get("api/accounts/users/99").StatusCode);
    }

    [Fact]
    public void UpdateUserAddsTheNewRolesAndRemovesTheUnselectedOnes()
    {
        var log = SqlLog.Start();
        var update = new { Username = "ram", Password = "pw2", Firstname = "Ram", Lastname = "Thapa", EmailAddress = "ram@localhost", UserRoles = new[] { 2, 5 } };
        Assert.Equal(HttpStatusCode.Unauthorized, Api.Post("api/accounts/users/3", update).StatusCode);
        Assert.Empty(log.Calls());
        var response = Api.Post("api/accounts/users/3", update, signedIn: true);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // The parameter is named Password here, although it carries the hash.
        Assert.Equal(Hash("pw2"), (string)Batch(log, "UPDATE USERLIST")["Password"]);
        // User 3 holds roles 1 and 2 and selects 2 and 5. Only 5 is inserted, only 1 is deleted,
        // and 2 is left alone; Single also proves there is no second insert or delete.
        Assert.Equal(5, (int)Batch(log, "INSERT INTO USERROLES")["RoleId"]);
        var removed = Batch(log, "DELETE FROM USERROLES");
        Assert.Equal(1, (int)removed["RoleId"]);
        Assert.Equal(3, (int)removed["UserId"]);
    }

    [Fact]
    public void ResetCodeIsStoredForTheUserAndMailedAsALink()
    {
        var log = SqlLog.Start();
        var mails = MailLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/accounts/generateresetpasswordcode", new { Email = "ram@localhost" }).StatusCode);
        var update = Batch(log, "UPDATE USERLIST SET RESETPASSWORDCODE");
        Assert.Equal(3, (int)update["UserId"]);
        string code = (string)update["ResetPasswordCode"];
        // The code is 36 characters of lower-case hex and dashes, the layout of a GUID in its
        // default text form.
        Assert.Matches("^[0-9a-f-]{36}$", code);
        string mail = Assert.Single(mails.Mails());
        Assert.Contains("<ram@localhost>", mail);
        Assert.Contains("Subject: Password Reset", mail);
        // The link is the API's base address, then changepassword/, then the code just stored.
        Assert.Contains("href=\"" + Api.Client.BaseAddress + "changepassword/" + code + "\"", mail);
    }

    [Fact]
    public void ResetCodeForAnUnknownAddressIsNotFound()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.NotFound, Api.Post("api/accounts/generateresetpasswordcode", new { Email = "nobody@localhost" }).StatusCode);
        // No UPDATE means no code was stored for any user.
        Assert.DoesNotContain(log.Batches(), b => b.StartsWith("UPDATE"));
    }

    /// <summary>
    /// UserId 0 counts as missing. User 3 sending same-pass, their current password, is refused as
    /// unchanged.
    /// </summary>
    [Theory]
    [InlineData(0, "new-pass", "UserId must be present")]
    [InlineData(3, "same-pass", "New password cannot be same as current.")]
    public void ChangePasswordRefusesAMissingUserOrTheSamePassword(int userId, string password, string message)
    {
        var log = SqlLog.Start();
        var response = Api.Post("api/accounts/changepassword", new { UserId = userId, Password = password }, signedIn: true);
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Equal(message, (string)response.Json()["Message"]);
        Assert.DoesNotContain(log.Batches(), b => b.StartsWith("UPDATE"));
    }

    [Fact]
    public void ChangePasswordStoresTheNewHash()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/accounts/changepassword", new { UserId = 3, Password = "new-pass" }, signedIn: true).StatusCode);
        var update = Batch(log, "UPDATE USERLIST SET HASHPASSWORD");
        Assert.Equal(Hash("new-pass"), (string)update["HashPassword"]);
        Assert.Equal(3, (int)update["UserId"]);
        // The same call without a signed-in user is refused.
        Assert.Equal(HttpStatusCode.Unauthorized, Api.Post("api/accounts/changepassword", new { UserId = 3, Password = "x" }).StatusCode);
    }

    [Fact]
    public void ChangePasswordWithoutTheAdminRoleChangesOnlyTheCallersOwnPassword()
    {
        var log = SqlLog.Start();
        // When signed in as ram, whose only role is user, changing user 4 is refused, while
        // changing ram's own id 3 succeeds.
        Assert.Equal(HttpStatusCode.Unauthorized, Api.PostAs("api/accounts/changepassword", new { UserId = 4, Password = "x" }, "ram", "same-pass").StatusCode);
        Assert.DoesNotContain(log.Batches(), b => b.StartsWith("UPDATE"));
        Assert.Equal(HttpStatusCode.OK, Api.PostAs("api/accounts/changepassword", new { UserId = 3, Password = "new-pass" }, "ram", "same-pass").StatusCode);
        Assert.Equal(3, (int)Batch(log, "UPDATE USERLIST SET HASHPASSWORD")["UserId"]);
    }

    /// <summary>
    /// An unknown code gives 404 with no message checked. code-old is found but is past its expiry,
    /// and same-pass is the current password of the code's user 3.
    /// </summary>
    [Theory]
    [InlineData(null, "code-valid", HttpStatusCode.BadRequest, "Password is missing")]
    [InlineData("new-pass", null, HttpStatusCode.BadRequest, "Reset code is missing")]
    [InlineData("new-pass", "code-unknown", HttpStatusCode.NotFound, null)]
    [InlineData("new-pass", "code-old", HttpStatusCode.BadRequest, "Reset password code has expired.")]
    [InlineData("same-pass", "code-valid", HttpStatusCode.BadRequest, "New password cannot be same as current.")]
    public void ResetWithCodeRefusesWhatItCannotUse(string password, string code, HttpStatusCode status, string message)
    {
        var log = SqlLog.Start();
        var response = Api.Post("api/accounts/resetcodechangepassword", new { Password = password, ResetPasswordCode = code });
        Assert.Equal(status, response.StatusCode);
        if (message != null) Assert.Equal(message, (string)response.Json()["Message"]);
        Assert.DoesNotContain(log.Batches(), b => b.StartsWith("UPDATE"));
    }

    [Fact]
    public void ResetWithCodeStoresTheNewHashAndClearsTheCode()
    {
        var log = SqlLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/accounts/resetcodechangepassword", new { Password = "new-pass", ResetPasswordCode = "code-valid" }).StatusCode);
        // The statement is found by what it contains, not by how it starts, because the same
        // UPDATE both sets the new hash and clears the code.
        var update = log.Calls().Single(c => ((string)c["batch"] ?? "").Contains("resetpasswordcode = NULL"))["params"];
        Assert.Equal(Hash("new-pass"), (string)update["HashPassword"]);
        Assert.Equal(3, (int)update["UserId"]);
    }
}
