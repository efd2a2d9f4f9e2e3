/*
 * Verifies a FonePay payment and records a confirmed one in the database. It calls the gateway's
 * verificationMerchant endpoint with the payment details and a verification hash. The gateway's
 * XML reply is converted to JSON and then into the nested data and response classes. When the
 * reply's success field is the text "true", PROGRAM picks the stored procedure: TELEPRO updates an
 * online appointment request and SHOPPING records a shopping-order payment. The converted reply is
 * returned to the caller.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.eSewa;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Resources;
using System.Web.Http;
using System.Xml;

namespace belmedor.api.Belmedor.Controllers.eSewa
{
    public class FonePayVerifyController : ApiController
    {
        /// <summary>
        /// Root object for the converted reply. JsonConvert.SerializeXmlNode names the top JSON
        /// property after the XML root element, so this class expects that element to be named
        /// response.
        /// </summary>
        public class data
        {
            public response response { get; set; }
        }
        /// <summary>
        /// Every field is a string because XML-to-JSON conversion yields text values. That is why
        /// success is compared with the text "true" rather than a bool.
        /// </summary>
        public class response
        {
            public string amount { get; set; }
            public string bankCode { get; set; }
            public string initiator { get; set; }
            public string message { get; set; }
            public string response_code { get; set; }
            public string statusCode { get; set; }
            public string success { get; set; }
            public string txnAmount { get; set; }
            public string uniqueId { get; set; }
        }

        [HttpGet]
        [Route("api/FonePayVerify")]
        public IHttpActionResult Get(string PID, string AMT, string PRN, string BID, string UID, string PROGRAM)
        {
            string DV;
            // The DV hash is computed from PID, AMT, PRN, BID and UID by a static method on
            // eSewaQrCodeController. PROGRAM is not part of the hash.
            DV = eSewaQrCodeController.FonePayBankVerifyHashGenerate(PID, AMT, PRN, BID, UID);
            using(var client = new HttpClient())
            {
                string url;
                // The base URL comes from the FONEPAY_CLIENT_URL app setting. It needs a trailing
                // slash, because the endpoint path is appended directly.
                url = System.Configuration.ConfigurationManager.AppSettings["FONEPAY_CLIENT_URL"] + "api/merchantRequest/verificationMerchant?PRN=" + PRN
                                                    + "&PID=" + PID + "&BID=" + BID + "&AMT=" + AMT + "&UID=" + UID + "&DV=" + DV;
                // Both the request and the body read are waited on synchronously through .Result.
                var result = client.GetAsync(url).Result;
                var json = result.Content.ReadAsStringAsync().Result;
                XmlDocument doc = new XmlDocument();
                // With XmlResolver set to null, LoadXml does not resolve external entities or DTDs
                // referenced in the gateway's reply.
                doc.XmlResolver = null;
                doc.LoadXml(json);
                string jsonString = JsonConvert.SerializeXmlNode(doc);
                
                var jsonConverted = JsonConvert.DeserializeObject<data>(jsonString);
               
                // The reply must contain a response element. The payment is recorded only when its
                // success text is exactly "true".
                if (jsonConverted.response.success == "true")
                {
                    // PROGRAM is matched case-sensitively. Any value other than TELEPRO or
                    // SHOPPING records nothing, but the reply is still returned.
                    if (PROGRAM == "TELEPRO")
                    {
                        var all = false;
                        // all is true only when the DOCTOR_CONFIRM setting is exactly "YES". It is
                        // sent to the appointment procedure along with the payment.
                        if (ConfigSettings.Current.DOCTOR_CONFIRM == "YES")
                        {
                            all = true;
                        }
                        else
                        {
                            all = false;
                        }
                        // The gateway's uniqueId is sent as token_number and the caller's PRN as
                        // tranId.
                        DapperHelper.ExecuteStoredProcedure(
                               "sp_online_appointment_requestUpdate",
                               new {
                                   token_number = jsonConverted.response.uniqueId,
                                   tranId = PRN,
                                   succeeded = true,
                                   all = all
                               });
                    }
                    if (PROGRAM == "SHOPPING")
                    {
                        // Uses the same token_number and tranId as the TELEPRO branch, without the
                        // all flag.
                        DapperHelper.ExecuteStoredProcedure(
                        "sp_onlineShoppingOrder_payment",
                            new
                            {
                                token_number = jsonConverted.response.uniqueId,
                                tranId = PRN,
                                succeeded = true
                            });

                    }
                }
                // Returns the whole converted gateway reply rather than just a status, so the
                // client sees success, message and the amounts as the gateway sent them.
                return Ok(jsonConverted);
            }
        }

        public  static string tests()
        {
            using (var client = new HttpClient())
            {
                var url = System.Configuration.ConfigurationManager.AppSettings["FONEPAY_CLIENT_URL"] + "api/merchantRequest/verificationMerchant?PRN=Belmedor-14"+
                    "&PID=MERCHANT_CODE&BID=BANK_ID&AMT=1.0&UID=UNIQUE_ID" +
                    "&DV=VERIFICATION_HASH";
                var result = client.GetAsync(url).Result;
                var json = result.Content.ReadAsStringAsync().Result;
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(json);
                string jsonString = JsonConvert.SerializeXmlNode(doc);

                var jsonConverted = JsonConvert.DeserializeObject<data>(jsonString);
                return jsonString;
            }
        }
        }
}
