/*
 * Accepts a POST with mobile and body, copies them into an SMS_dto as recipient and text, and
 * sends it through SMS; the request's to field is not read.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Function;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Function
{
    public class SMSSendController : ApiController
    {
        public class sms_dt {
            public string to { get; set; }
            public string mobile { get; set; }
            public string body { get; set; }

        }
        [HttpPost]
        [Route("api/SMSSend")]
        public IHttpActionResult Post(sms_dt model)
        {
            var mobile = model.mobile;
            var body = model.body;

            SMS sms = new SMS();
            SMS_dto sms_dto = new SMS_dto();

            sms_dto.to = mobile;
            sms_dto.text = body;
            // Any exception from sending is swallowed and replaced by a bare 500 with no detail.
            try
            {
                sms.SMSSend(sms_dto);
            }
            catch { return InternalServerError(); }



            return Ok();
        }
    }
}
