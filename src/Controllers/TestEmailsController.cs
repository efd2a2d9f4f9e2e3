/*
 * Sends a message with a fixed subject and body to the posted address through
 * EmailSendFunction.EmailSend, using the configured sender display name. It then answers 200 with
 * no body, the same steps as the api/SendingEmail action.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.Function;
using System.Web.Http;
using System.Web.Http.Description;

namespace belmedor.api.Belmedor.Controllers
{
    public class TestEmailsController : ApiController
    {
        [HttpPost]
        [Route("api/TestEmails")]
        public IHttpActionResult GenerateResetPasswordCode(GenerateResetPasswordCodeModel model)
        {
            SendEmail sendEmail = new SendEmail();
            sendEmail.to = model.Email;
            sendEmail.displayname = ConfigSettings.Current.EmailFromDispaly;
            sendEmail.subject = "Password Reset";
            sendEmail.body = "test";

            // Any exception from the send escapes the action before Ok, so a 200 means EmailSend
            // returned normally.
            EmailSendFunction.EmailSend(sendEmail);

            return Ok();
        }
    }
}
