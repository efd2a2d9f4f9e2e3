/*
 * Two POST routes with the same behavior pass to, cc, subject, body and attachment from the
 * request to EmailSendFunction.SendMailAttachment and return an empty 200. Their request classes
 * have the same properties, so the same JSON works on either route.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Function;
using System.Web.Http;


namespace belmedor.api.Belmedor.Controllers.Function
{
    public class SendMailWithAttachmentController : ApiController
    {
        public class SendEmailAttach
        {
            public string to { get; set; }
            public string cc { get; set; }
            public string subject { get; set; }
            public string body { get; set; }

            public string attachment { get; set; }

        }

        public class SendEmailAttach2
        {
            public string to { get; set; }
            public string cc { get; set; }
            public string subject { get; set; }
            public string body { get; set; }

            public string attachment { get; set; }

        }

        [HttpPost]
        [Route("api/SendMailWithAttachment")]

        public IHttpActionResult post1(SendEmailAttach model)
        {
            // There is no try block, so any exception from the send escapes and Web API answers
            // with a 500 instead of the 200.
            EmailSendFunction.SendMailAttachment(model.to,model.cc,model.subject,model.body,model.attachment);
            




            return Ok();
        }

        [HttpPost]
        [Route("api/SendMailWithAttachmentApi")]

        public IHttpActionResult post2(SendEmailAttach2 model)
        {
            EmailSendFunction.SendMailAttachment(model.to, model.cc, model.subject, model.body, model.attachment);





            return Ok();
        }
    }
}
