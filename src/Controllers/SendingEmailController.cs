/*
 * Builds a SendEmail message for the posted address, with the sender display name from
 * ConfigSettings and a fixed subject and body. It passes the message to
 * EmailSendFunction.EmailSend and answers 200 with no content.
 */
using System.Web.Http;
using System.Web.Http.Description;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.Function;
using belmedor.api.Belmedor.Functions;

namespace belmedor.api.Belmedor.Controllers
{
    public class SendingEmailController : ApiController
    {
        [HttpPost]
        [Route("api/SendingEmail")]
        public IHttpActionResult GenerateResetPasswordCode(GenerateResetPasswordCodeModel model) {
            SendEmail sendEmail = new SendEmail();
            sendEmail.to = model.Email;
            sendEmail.displayname = ConfigSettings.Current.EmailFromDispaly;
            sendEmail.subject = "Password Reset";
            sendEmail.body = "test";

            // An exception thrown while sending propagates out of the action, so Ok is reached
            // only after EmailSend returns normally.
            belmedor.api.Belmedor.Functions.EmailSendFunction.EmailSend(sendEmail);
            
            return Ok();
        }
    }
}
