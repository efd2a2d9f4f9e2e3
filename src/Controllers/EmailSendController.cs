/*
 * Sends a fixed test message with the subject "Password Reset" to the posted address through
 * EmailSendFunction.EmailSend.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Function;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers
{
    public class EmailSendController : ApiController
    {
        [HttpPost]
		[Route("api/EmailSend")]
        public IHttpActionResult GenerateResetPasswordCode(GenerateResetPasswordCodeModel model)
        {
            var sendEmail = new SendEmail();
            sendEmail.to = model.Email;
            sendEmail.displayname = ConfigSettings.Current.EmailFromDispaly;
            sendEmail.subject = "Password Reset";
            sendEmail.body = "test";
            // EmailSend swallows its exceptions, so Ok comes back whether or not delivery
            // succeeded.
            EmailSendFunction.EmailSend(sendEmail);

            return Ok();
        }
    }
}
