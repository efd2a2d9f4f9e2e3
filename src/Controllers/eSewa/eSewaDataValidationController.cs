/*
 * Returns what eSewaQrCodeController.generateHash gives for the ESEWA_SECRETKEY appSetting and an
 * empty message. The result depends only on that setting, since userid and refid are not read.
 */
using System.Configuration;
using System.Security.Cryptography;
using System.Web.Http;


namespace belmedor.api.Belmedor.Controllers.eSewa
{
    public class eSewaDataValidationController : ApiController
    {
        [HttpGet]
        [Route("api/eSewaDataValidation/")]
        public System.Web.Http.IHttpActionResult GetById(int userid, int refid)
        {

            string s_secrets = ConfigurationManager.AppSettings["ESEWA_SECRETKEY"];

            string r1 = eSewaQrCodeController.generateHash(s_secrets, "");

            return Ok(r1);
        }
    }
}
