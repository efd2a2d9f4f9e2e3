/*
 * Posts one attachment record to the attachments endpoint of the remote claim API and passes
 * failures back to the caller. The claim system comes from configuration rather than from the
 * request, and it selects URLs, credentials and a custom header by the same "HIB" test as the
 * other SSF controllers. The body is built from attachments_dt and documents_dt, serialized with
 * Newtonsoft and sent as UTF-8 JSON. The remote status and body decide the reply.
 */
using belmedor.api.Belmedor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using System.Web.Http;

namespace ClientServerApi.Controllers.SSF
{
    public class SSFAttachmentController : ApiController
    {
        [HttpPost]
        [Route("api/SSFAttachment")]
        public IHttpActionResult Post()
        {
        // This is a config value, not a request parameter: exactly "HIB" selects the hib_*
        // settings and any other value selects ssf_*.
        string claim_system = belmedor.api.Belmedor.ConfigSettings.Current.claim_system;

                string API_BASE_URL = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url;
                string API_BASE_URL_ = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url_ : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url_;
                string REQUEST_HEADER_KEY = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_key : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_key;
                string REQUEST_HEADER_KEY_VALUE = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_value : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_value;
                string username = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_username : belmedor.api.Belmedor.ConfigSettings.Current.ssf_username;
                string password = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_password : belmedor.api.Belmedor.ConfigSettings.Current.ssf_password;
                string hib_Practitioner = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_Practitioner : belmedor.api.Belmedor.ConfigSettings.Current.ssf_Practitioner;
                string hib_HealthcareService = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_HealthcareService : belmedor.api.Belmedor.ConfigSettings.Current.ssf_HealthcareService;
                string hib_PractitionerRole = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_PractitionerRole : belmedor.api.Belmedor.ConfigSettings.Current.ssf_PractitionerRole;

                using (var httpClient = new HttpClient())
                {
                    CertificateValidation.Register();
                    SecurityProtocolType currentProtocol = ServicePointManager.SecurityProtocol;

                    httpClient.BaseAddress = new Uri(API_BASE_URL);

                    var byteArray = Encoding.ASCII.GetBytes(username + ":" + password);
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                    httpClient.DefaultRequestHeaders.Add(REQUEST_HEADER_KEY, REQUEST_HEADER_KEY_VALUE);



                // The payload is fixed: an empty claim and a single document with empty content,
                // filename and title, mime application/pdf and isRolledBack true. Newtonsoft
                // writes property names as declared, so these lowercase names become the JSON
                // keys.
                attachments_dt root = new attachments_dt();
                root.claim = "";

                documents_dt documents = new documents_dt();
                // DateTime.Now has Local kind, so Newtonsoft's default ISO output includes the
                // server's UTC offset.
                documents.date = DateTime.Now;
                documents.document = "";
                documents.filename = "";
                documents.isRolledBack = true;
                documents.mime = "application/pdf";
                documents.title = "";
                root.documents = new List<documents_dt> { documents };

                string json_str = JsonConvert.SerializeObject(root);
                var content = new StringContent(json_str, Encoding.UTF8, "application/json");
                var response = httpClient.PostAsync(API_BASE_URL_ + "attachments", content).Result;

                // The body is read before the status check so it can be returned unchanged on
                // failure.
                string result = response.Content.ReadAsStringAsync().Result;

                // On a non-success status the same status code is returned with the remote body as
                // text. On success the reply is an empty 200 and the remote body is dropped.
                if (!response.IsSuccessStatusCode)
                {
                    return Content(response.StatusCode, result);
                }

                return Ok();
            }


        }

        /// <summary>
        /// Root of the request body: a claim string and the list of documents.
        /// </summary>
        public class attachments_dt
        {
            public string claim { get; set; }
            public List<documents_dt> documents { get; set; }
        }

        public class documents_dt
        {
            public string filename { get; set; }
            public string mime { get; set; }
            public DateTime date { get; set; }
            public string title { get; set; }
            public bool isRolledBack { get; set; }
            public string document { get; set; }
        }
    }
}
