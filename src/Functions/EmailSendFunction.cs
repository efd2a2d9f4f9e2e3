/*
 * Sends mail over SMTP using settings read from appSettings on each call: sender address and
 * password, server, port, the SSL flag and the default-credentials flag. SendMail sends plain text
 * with an optional file attachment and sets UseDefaultCredentials to false. EmailSend sends HTML
 * with display names and suppresses every exception. SendMailAttachment sends HTML with an
 * optional CC and an attachment path resolved against the web application root. SendMail and
 * SendMailAttachment let configuration and SMTP errors reach the caller.
 */
using System.Configuration;
using System.Net.Mail;
using belmedor.api.Belmedor.Models.Function;

namespace belmedor.api.Belmedor.Functions
{
    public class EmailSendFunction
    {

        /// <summary>
        /// MailAddressCollection.Add(string) accepts a comma-separated list, so recipient may hold
        /// several addresses. A null attachmentFilename sends no attachment.
        /// </summary>
        public static void SendMail(string recipient, string subject,string body, string attachmentFilename)
        {
            var senderEmailAddress = ConfigurationManager.AppSettings["emailaddress"];
            var senderEmailDisplayName = ConfigurationManager.AppSettings["emailFromDispaly"];
            var senderEmailPassword = ConfigurationManager.AppSettings["emailpassword"];
            var senderEmailPort =ConfigurationManager.AppSettings["emailPort"];
            var senderEmailSmtpServer = ConfigurationManager.AppSettings["emailsmtp"];
            var senderEmailEnableSsl =ConfigurationManager.AppSettings["emailEnableSsl"];
            var UseDefaultCredentials = ConfigurationManager.AppSettings["UseDefaultCredentials"];

            //Prepare the message
            SmtpClient smtpClient = new SmtpClient();
            System.Net.NetworkCredential smtpCredential = new System.Net.NetworkCredential(senderEmailAddress, senderEmailPassword);
            MailMessage message = new MailMessage();
            MailAddress fromAddress = new MailAddress(senderEmailAddress);

            smtpClient.Host = senderEmailSmtpServer;
            smtpClient.UseDefaultCredentials = false;
            smtpClient.Credentials = smtpCredential;
            // int.Parse throws if emailPort is missing or not numeric; Convert.ToBoolean returns
            // false for a missing setting, so SSL stays off.
            smtpClient.Port = int.Parse(senderEmailPort);
            smtpClient.EnableSsl = System.Convert.ToBoolean(senderEmailEnableSsl);
            // 300000 ms, so one send may block for up to five minutes.
            smtpClient.Timeout = 300000;
            message.From = fromAddress;
            message.Subject = subject;
            message.IsBodyHtml = false;
            message.Body = body;
            message.To.Add(recipient);
            if (attachmentFilename != null) message.Attachments.Add(new Attachment(attachmentFilename));

            //Send the message
            smtpClient.Send(message);
        }
        /// <summary>
        /// The addresses and the client are built inside the same try as the send, so a malformed
        /// address, bad configuration or failed send all end in the empty catch, and the caller
        /// cannot tell whether mail went out.
        /// </summary>
        public static void EmailSend(SendEmail model)
        {
            var senderEmailAddress = ConfigurationManager.AppSettings["emailaddress"];
            var senderEmailDisplayName = ConfigurationManager.AppSettings["emailFromDispaly"];
            var senderEmailPassword = ConfigurationManager.AppSettings["emailpassword"];
            var senderEmailPort = ConfigurationManager.AppSettings["emailPort"];
            var senderEmailSmtpServer = ConfigurationManager.AppSettings["emailsmtp"];
            var senderEmailEnableSsl = ConfigurationManager.AppSettings["emailEnableSsl"];
            var UseDefaultCredentials = ConfigurationManager.AppSettings["UseDefaultCredentials"];

            try
            {
                MailAddress fromAddress = new MailAddress(senderEmailAddress, senderEmailDisplayName);
                MailAddress toAddress = new MailAddress(model.to, model.displayname);
                string fromPassword = senderEmailPassword;
             

                // Initializer members are assigned in order, so Credentials is set after
                // UseDefaultCredentials and the explicit sender credential is the one used.
                SmtpClient smtp = new SmtpClient
                {
                    Host = senderEmailSmtpServer,
                    Port = int.Parse(senderEmailPort),
                    EnableSsl = System.Convert.ToBoolean(senderEmailEnableSsl),
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    UseDefaultCredentials = System.Convert.ToBoolean(UseDefaultCredentials),
                    Credentials = new System.Net.NetworkCredential(fromAddress.Address, fromPassword)
                };
                using (MailMessage message = new MailMessage(fromAddress, toAddress)
                {
                    Subject = model.subject,
                    Body = model.body
                })
                {
                    // The body is sent as HTML, so the link markup built by
                    // GenerateResetPasswordCode is rendered.
                    message.IsBodyHtml = true;
                    smtp.Send(message);
                }
            }

            catch (System.Exception)
            { 
            }
             
        }
        /// <summary>
        /// cc must not be null, because its Length is read; an empty string skips the CC. The
        /// attachment path goes through Server.MapPath, so it is relative to the web application.
        /// </summary>
        public static void SendMailAttachment(string to,string cc, string subject, string body, string attachmentFilename)
        {
            var senderEmailAddress =  ConfigurationManager.AppSettings["emailaddress"];
            var senderEmailDisplayName = ConfigurationManager.AppSettings["emailFromDispaly"];
            var senderEmailPassword = ConfigurationManager.AppSettings["emailpassword"];
            var senderEmailPort =ConfigurationManager.AppSettings["emailPort"];
            var senderEmailSmtpServer = ConfigurationManager.AppSettings["emailsmtp"];
            var senderEmailEnableSsl =ConfigurationManager.AppSettings["emailEnableSsl"];
            var UseDefaultCredentials = ConfigurationManager.AppSettings["UseDefaultCredentials"];


            //Prepare the message
            SmtpClient smtpClient = new SmtpClient();
            System.Net.NetworkCredential smtpCredential = new System.Net.NetworkCredential(senderEmailAddress, senderEmailPassword);
            MailMessage message = new MailMessage();
            MailAddress fromAddress = new MailAddress(senderEmailAddress);

            smtpClient.Host = senderEmailSmtpServer;
            // Credentials is assigned further down, after this flag, so the configured sender
            // account is the credential sent.
            smtpClient.UseDefaultCredentials = System.Convert.ToBoolean(UseDefaultCredentials);
            smtpClient.Timeout = 300000;
            smtpClient.Port = int.Parse(senderEmailPort);
            smtpClient.EnableSsl = System.Convert.ToBoolean(senderEmailEnableSsl);
            smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
            smtpClient.Credentials = smtpCredential;
            message.From = fromAddress;
            message.Subject = subject;
            message.IsBodyHtml = true;
            message.Body = body;
            message.To.Add(to);
            if (cc.Length > 0)
            {
                message.CC.Add(cc);
            }
            // HttpContext.Current is null outside a request, so this line throws when it is
            // reached from a thread with no current request.
            var filename = System.Web.HttpContext.Current.Server.MapPath(attachmentFilename);
            if (attachmentFilename != null) message.Attachments.Add(new Attachment(filename));

            //Send the message
            smtpClient.Send(message);
        }
    }
}
