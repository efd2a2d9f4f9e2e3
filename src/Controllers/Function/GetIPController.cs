/*
 * Returns the caller's IP as a string. It uses the X-Forwarded-For header when that is present and
 * non-empty, which may list several comma-separated addresses, and otherwise the connection's
 * remote address.
 */
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Function
{
    public class GetIPController : ApiController
    {
        [HttpGet]
        [Route("api/GetIP")]
        public IHttpActionResult Get()
        {

            string ip = HttpContext.Current.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (string.IsNullOrEmpty(ip))
            {
                ip = HttpContext.Current.Request.ServerVariables["REMOTE_ADDR"];
            }

            return Ok(ip);

        }
    }
}
