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
            var menu = new SendEmail();
            menu.to = model.Email;
            menu.displayname = ConfigSettings.Current.EmailFromDispaly;
            menu.subject = "Password Reset";
            menu.body = "test";
            EmailSendFunction.EmailSend(menu);

            return Ok();
        }
    }
}
