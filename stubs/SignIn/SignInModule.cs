// Sign-in stand-in (stubs/SignIn): the program's token server (OAuth bearer tokens behind the
// [Authorize] attributes) is not part of this code, so this plain stand-in takes its place. It is
// an ASP.NET module, registered in Web.config, compiled into the application:
// - POST /token with grant_type=password, username and password checks the user's hashed
//   password in USERLIST (CryptographyHelper with the HashSalt setting, as AccountsController
//   stores it) and answers a bearer token that carries the user's role names (USERROLES, ROLES);
// - a request with "Authorization: Bearer <token>" runs as that user with those roles.
// Tokens live in memory until the application stops.
using belmedor.api.Belmedor;
using belmedor.api.Belmedor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Security.Principal;
using System.Web;

namespace belmedor.api.Stubs.SignIn
{
    public class SignInModule : IHttpModule
    {
        public const string UserRolesStatement =
            "select r.name from USERLIST u join USERROLES ur on ur.userid = u.userid join ROLES r on r.roleid = ur.roleid " +
            "where u.loginid = @username and u.hashpassword = @hashpassword";

        private static readonly ConcurrentDictionary<string, GenericPrincipal> Tokens = new ConcurrentDictionary<string, GenericPrincipal>();

        public void Init(HttpApplication application)
        {
            application.BeginRequest += (sender, e) => IssueToken(((HttpApplication)sender).Context);
            application.AuthenticateRequest += (sender, e) => Authenticate(((HttpApplication)sender).Context);
        }

        private static void IssueToken(HttpContext context)
        {
            if (context.Request.HttpMethod != "POST" || !context.Request.Path.Equals("/token", StringComparison.OrdinalIgnoreCase)) return;
            var form = context.Request.Form;
            string username = (form["username"] ?? "").ToUpper();
            object answer;
            context.Response.ContentType = "application/json";
            var roles = form["grant_type"] == "password"
                ? DapperHelper.QuerySqlStatment<string>(UserRolesStatement, new
                {
                    username,
                    hashpassword = new CryptographyHelper().GenerateHash(form["password"] ?? "", ConfigSettings.Current.HashSalt)
                }).ToArray()
                : new string[0];
            if (roles.Length == 0)
            {
                context.Response.StatusCode = 400;
                answer = new { error = "invalid_grant", error_description = "The user name or password is incorrect." };
            }
            else
            {
                string token = Guid.NewGuid().ToString("N");
                Tokens[token] = new GenericPrincipal(new GenericIdentity(username, "Bearer"), roles);
                answer = new { access_token = token, token_type = "bearer", userName = username, roles = string.Join(",", roles) };
            }
            context.Response.Write(JsonConvert.SerializeObject(answer));
            context.ApplicationInstance.CompleteRequest();
        }

        private static void Authenticate(HttpContext context)
        {
            string header = context.Request.Headers["Authorization"];
            GenericPrincipal principal;
            if (header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                && Tokens.TryGetValue(header.Substring(7).Trim(), out principal))
            {
                context.User = principal;
            }
        }

        public void Dispose() { }
    }
}
