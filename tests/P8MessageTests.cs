/*
 * Checks the SMS and mail routes by recording what leaves the API. OutsideLog.Requests gives the
 * requests made to the SMS gateway path, and MailLog.Mails gives each sent mail as raw text. The
 * SMS body is form-encoded text parsed back into fields, while mails are checked through header
 * and body substrings.
 */
using System.Net;
using System.Web;
using Xunit;

namespace Backend.Tests;

/// <summary>SMS through the SMS gateway, and mail through the SMTP server.</summary>
public class P8MessageTests
{
    [Fact]
    public void SmsSendSendsTheBodyToTheMobileNumber()
    {
        var outside = OutsideLog.Start();
        // Both to and mobile are posted. The gateway form's to field must carry the mobile value,
        // 9800000001, not the posted to value.
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/SMSSend", new { to = "9811111111", mobile = "9800000001", body = "Your token is 5" }).StatusCode);
        // The request body is URL-encoded form text, so ParseQueryString splits it into named
        // fields.
        var form = HttpUtility.ParseQueryString((string)Assert.Single(outside.Requests("/sms/v2/sms/"))["body"]);
        Assert.Equal("9800000001", form["to"]);
        Assert.Equal("Your token is 5", form["text"]);
        // from and token are not posted, so the API supplies them itself.
        Assert.Equal("Hospital", form["from"]);
        Assert.Equal("sms-token", form["token"]);
    }

    [Fact]
    public void SmsSendFailsWhenTheGatewayRefusesTheNumber()
    {
        var outside = OutsideLog.Start();
        Assert.Equal(HttpStatusCode.InternalServerError, Api.Post("api/SMSSend", new { mobile = "12", body = "x" }).StatusCode);
        // One gateway request is still recorded, so the 500 follows the gateway's answer rather
        // than a check made before sending.
        Assert.Single(outside.Requests("/sms/v2/sms/"));
    }

    [Fact]
    public void EmailSendMailsTheSubjectAndBodyOfTheRequest()
    {
        var mails = MailLog.Start();
        Assert.Equal(HttpStatusCode.OK, Api.Post("api/EmailSend", new { to = "pat@example.org", displayname = "Pat", subject = "Your report", body = "<b>ready</b>" }).StatusCode);
        var mail = Assert.Single(mails.Mails());
        // The display name and address are joined into one To header in quoted-name form.
        Assert.Contains("To: \"Pat\" <pat@example.org>", mail);
        Assert.Contains("From: \"Hospital\" <noreply@localhost>", mail);
        Assert.Contains("Subject: Your report", mail);
        Assert.Contains("<b>ready</b>", mail);
    }

    [Theory]
    [InlineData("api/SendingEmail")]
    [InlineData("api/TestEmails")]
    public void PasswordResetMailsGoToTheGivenAddress(string route)
    {
        var mails = MailLog.Start();
        Api.Post(route, new { Email = "reset@example.org" });
        var mail = Assert.Single(mails.Mails());
        // The status code is not checked. The To header carries the name Hospital, which the
        // request does not send.
        Assert.Contains("To: \"Hospital\" <reset@example.org>", mail);
        Assert.Contains("Subject: Password Reset", mail);
    }

    [Theory]
    [InlineData("api/SendMailWithAttachment")]
    [InlineData("api/SendMailWithAttachmentApi")]
    public void SendMailWithAttachmentMailsTheSitesFileToToAndCc(string route)
    {
        var mails = MailLog.Start();
        // attachment is an app-relative path; the mail's attachment part is named after the file,
        // Global.asax.
        Assert.Equal(HttpStatusCode.OK, Api.Post(route, new { to = "lab@example.org", cc = "office@example.org", subject = "Lab report", body = "attached", attachment = "~/Global.asax" }).StatusCode);
        var mail = Assert.Single(mails.Mails());
        // To and Cc appear as bare addresses, with no display name.
        Assert.Contains("To: lab@example.org", mail);
        Assert.Contains("Cc: office@example.org", mail);
        Assert.Contains("content-disposition: attachment; filename=Global.asax", mail);
    }
}
