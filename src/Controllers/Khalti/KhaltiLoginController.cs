/*
 * Builds a device-login request from fixed id, password and sign-secret values, serializes it to
 * JSON with Newtonsoft, and posts it synchronously to the KHALTI_URL app setting plus the
 * device-login path. The reply body is read as text. The caller gets an empty 200 whenever no
 * exception escapes.
 */
using belmedor.api.Belmedor.Helpers;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace belmedor.api.Belmedor.Controllers.Khalti
{
    public class KhaltiLoginController : ApiController
    {
        [HttpPost]
        [Route("api/KhaltiLogin")]
        public IHttpActionResult Post()
        {
            var url1 = System.Configuration.ConfigurationManager.AppSettings["KHALTI_URL"];

            login_dt input = new login_dt();
            input.id = "9800000000";
            input.password = "YOUR_PASSWORD";
            input.signSecret = "YOUR_SIGN_SECRET";


            HttpClient client = new HttpClient();
            var securityProtocolType = ServicePointManager.SecurityProtocol;
            // ServicePointManager settings are static and process-wide, so forcing TLS 1.2,
            // Expect100Continue and the connection limit here also changes every later outgoing
            // HTTP connection in the application.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.DefaultConnectionLimit = 9999;

            var output = Newtonsoft.Json.JsonConvert.SerializeObject(input);
            var content = new StringContent(output, System.Text.Encoding.Default, "application/json");
            var response = client.PostAsync(url1 + "/api/auth/device-login/", content).Result;

            var str = response.Content.ReadAsStringAsync().Result;

            return Ok();
        }
        public class login_dt
        {
            public string id { get; set; }
            public string password { get; set; }
            public string signSecret { get; set; }
        }
    }
}
