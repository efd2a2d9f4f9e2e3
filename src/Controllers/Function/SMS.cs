/*
 * Sends an SMS by posting form fields to the URL held in the SMS_API_URL appSetting. The sender
 * and token come from ConfigSettings.Current, and the recipient and text come from the SMS_dto.
 */
using belmedor.api.Belmedor.Controllers.Function;
using belmedor.api.Belmedor.Functions;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;




namespace belmedor.api.Belmedor.Controllers.Function
{
    public class SMS
    {
        
        public void SMSSend(SMS_dto SMSDetail)
        {
            PostSendSMS(ConfigSettings.Current.SmsFrom, ConfigSettings.Current.SmsToken, SMSDetail.to, SMSDetail.text);
        }


        private static string PostSendSMS(string from, string token, string to, string text)
        {
            // UploadValues throws a WebException when the request fails. SMSSend ignores the
            // returned body, so that exception is its only failure signal. The response bytes are
            // decoded with Encoding.Default.
            using (var webClient = new WebClient())
            {
                NameValueCollection data = new NameValueCollection();

                data["from"] = from;
                data["token"] = token;
                data["to"] = to;
                data["text"] = text;

                byte[] response = webClient.UploadValues(System.Configuration.ConfigurationManager.AppSettings["SMS_API_URL"], "Post", data);

  

                // Response from server.
                string result = System.Text.Encoding.Default.GetString(response);

                return result;

                
            }
        }
    }
}
