/*
 * Sends an HTML email built from a POST body. The sender address, display name, password, SMTP
 * host, port and SSL flag are read from appSettings on each request. Any failure inside the try
 * block, from a malformed address to an SMTP error, comes back as a 500 response carrying the
 * exception, and success returns an empty 200.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.Function;
using System;
using System.Configuration;
using System.Web.Http;
using System.Net.Mail;
using System.Net;

namespace belmedor.api.Belmedor.Controllers.Function
{
    public class EmailSendController : ApiController
    {
        [HttpPost]
        [Route("api/EmailSend")]

        public IHttpActionResult Post(SendEmail model) {

            string emailaddress = ConfigurationManager.AppSettings["emailaddress"];
            string emailFromDispaly = ConfigurationManager.AppSettings["emailFromDispaly"];
            string emailpassword = ConfigurationManager.AppSettings["emailpassword"];
            string emailsmtp = ConfigurationManager.AppSettings["emailsmtp"];

            try
            {
                var FromEmailAddress = new MailAddress(emailaddress, emailFromDispaly);
                // MailAddress throws for a null or malformed address, so a bad to field ends in
                // the catch below rather than reaching the SMTP server.
                var ToEmailAddress = new MailAddress(model.to, model.displayname);

                var fromEmailpassword = emailpassword;

                // int.Parse throws if emailPort is missing or not numeric, and that is caught as
                // well; Convert.ToBoolean turns a missing emailEnableSsl into false. The login
                // uses the sender's address with the configured password.
                var smtp = new SmtpClient
                {
                    Host = emailsmtp,
                    Port = int.Parse(ConfigurationManager.AppSettings["emailPort"]),
                    EnableSsl = Convert.ToBoolean(ConfigurationManager.AppSettings["emailEnableSsl"]),
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    Credentials = new NetworkCredential(FromEmailAddress.Address, fromEmailpassword)
                };

                using (var amassage = new MailMessage(FromEmailAddress, ToEmailAddress)
                {
                    Subject = model.subject,
                    Body = model.body
                })
                {
                    // The body is sent as HTML, so markup in model.body is rendered by the
                    // receiving mail client.
                    amassage.IsBodyHtml = true;
                    smtp.Send(amassage);
                }
            }
            catch (Exception ex)
            {
                return InternalServerError(ex);
            }

            return Ok();

        }

        /// <summary>
        /// Sends a fixed test message with a file from a local path attached, on port 587 with SSL.
        /// It has no try block, so a missing file or an SMTP failure throws to the caller.
        /// </summary>
        public void email_send()
        {
            MailMessage mail = new MailMessage();
            SmtpClient SmtpServer = new SmtpClient(ConfigurationManager.AppSettings["emailsmtp"]);

            mail.From = new MailAddress("sender@mail.example");
            mail.To.Add("support@mail.example");
            mail.Subject = "Test Mail - 1";
            mail.Body = "mail with attachment";
            mail.IsBodyHtml = true;
            System.Net.Mail.Attachment attachment;
            attachment = new System.Net.Mail.Attachment("C:\\MINENIA\\1develop.txt");
            mail.Attachments.Add(attachment);
            SmtpServer.Port = 587;
            SmtpServer.Credentials = new System.Net.NetworkCredential("sender@mail.example", "<EMAIL_PASSWORD>");
            SmtpServer.EnableSsl = true;
            SmtpServer.DeliveryMethod = SmtpDeliveryMethod.Network;
            SmtpServer.Send(mail);
        }

    }
}
