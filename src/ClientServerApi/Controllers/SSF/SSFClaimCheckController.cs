/*
 * Looks up a single claim on the remote claim API and returns it as a typed object. The two POST
 * routes differ only in the config group they pass to Get1, SSF or HIB, and both return 200 with
 * whatever Get1 produces. Get1 builds an authenticated client, sends a GET for Claim/ plus the
 * claim code, and deserializes the body into ClaimData without checking the status. The remaining
 * classes mirror the JSON tree of a claim, from billing period and diagnoses to line items, totals
 * and supporting attachments.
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
    public class SSFClaimCheckController : ApiController
    {
        /// <summary>
        /// claimcode is bound from the query string even though the route is POST, and no request
        /// body is read.
        /// </summary>
        [HttpPost]
        [Route("api/SSFClaimCheck")]
        public IHttpActionResult SSFClaimCheck(string claimcode)
        {
            return Ok(Get1(claimcode, "SSF"));
        }

        [HttpPost]
        [Route("api/HIBClaimCheck")]
        public IHttpActionResult HIBClaimCheck(string claimcode)
        {
            return Ok(Get1(claimcode, "HIB"));
        }

        private void test()
        {
        
        }


        /// <summary>
        /// Exactly "HIB" selects the hib_* settings; any other value, null included, selects ssf_*.
        /// </summary>
        public ClaimData Get1(string claimcode, string claim_system)
        {
            string API_BASE_URL = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url;
            string API_BASE_URL_ = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url_ : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url_;
            string REQUEST_HEADER_KEY = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_key : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_key;
            string REQUEST_HEADER_KEY_VALUE = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_value : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_value;
            string username = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_username : belmedor.api.Belmedor.ConfigSettings.Current.ssf_username;
            string password = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_password : belmedor.api.Belmedor.ConfigSettings.Current.ssf_password;

            using (var httpClient = new HttpClient())
            {
                CertificateValidation.Register();
                SecurityProtocolType currentProtocol = ServicePointManager.SecurityProtocol;

                httpClient.BaseAddress = new Uri(API_BASE_URL);

                var byteArray = Encoding.ASCII.GetBytes(username + ":" + password);
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                httpClient.DefaultRequestHeaders.Add(REQUEST_HEADER_KEY, REQUEST_HEADER_KEY_VALUE);



                String method1ArgumentValue ="";

                if (claimcode != null)
                {
                    method1ArgumentValue =claimcode.Length > 1
                        ?  "?id=" + claimcode
                        : "";
                }


                var content = new StringContent("", Encoding.UTF8, "application/json");
                // claimcode is appended as-is with no escaping, so a '/' or '?' inside it changes
                // the path or starts a query. A null code requests Claim/ with nothing after it.
                var response = httpClient.GetAsync(API_BASE_URL_ + "Claim/" + claimcode ).Result;

                // The status code is never checked, so an error body is deserialized as well. Only
                // its matching fields are filled and the rest keep their defaults; a body that is
                // not JSON throws.
                string result = response.Content.ReadAsStringAsync().Result;

                ClaimData root_dt = JsonConvert.DeserializeObject<ClaimData>(result);
                return root_dt;
            }
        }

    }

    /// <summary>
    /// Root of the claim response. Newtonsoft matches JSON keys to these property names,
    /// case-insensitively.
    /// </summary>
    public class ClaimData
    {
        public string id { get; set; }
        public string resourceType { get; set; }
        public billablePeriod billablePeriod { get; set; }
        /// <summary>
        /// For non-nullable DateTime fields, a missing key leaves DateTime.MinValue, while an
        /// explicit JSON null throws during deserialization.
        /// </summary>
        public DateTime created { get; set; }
        public List<diagnosis> diagnosis { get; set; }
        public patient patient { get; set; }
        public enterer enterer { get; set; }
        public facility facility { get; set; }
        public provider provider { get; set; }
        public List<extension> extension { get; set; }
        public List<item> item { get; set; }
        public total total { get; set; }
        /// <summary>
        /// Uses type3, a separate class with only a text field, not the type class used under
        /// diagnosis.
        /// </summary>
        public type3 type { get; set; }
        public string use { get; set; }

        public List<supportingInfo1> supportingInfo { get; set; }
    }

    /// <summary>
    /// Start and end of the billed period; missing keys leave the same DateTime defaults as
    /// created.
    /// </summary>
    public class billablePeriod
    {
        public DateTime end { get; set; }
        public DateTime start { get; set; }
    }

    public class diagnosis
    {
        public diagnosisCodeableConcept diagnosisCodeableConcept { get; set; }

        public List<type> type { get; set; }
    }

    public class diagnosisCodeableConcept
    {
        public List<coding> coding { get; set; }
    }

    public class coding
    {
        public string code { get; set; }
    }

    public class type
    {
        public string text { get; set; }
    }

    public class enterer
    {
        public string reference { get; set; }
    }

    public class facility
    {
        public string reference { get; set; }
    }

    public class provider
    {
        public string reference { get; set; }
    }

    /// <summary>
    /// An identifier with a coded type, a use and a value; type1 and coding1 form its nested coding
    /// list.
    /// </summary>
    public class identifier
    {
        public type1 type { get; set; }
        public string use { get; set; }
        public string value { get; set; }
    }

    public class type1
    {
        public List<coding1> coding { get; set; }
    }

    public class extension
    {
        public string url { get; set; }
        public string valueString { get; set; }
    }

    public class coding1
    {
        public string code { get; set; }
        public string system { get; set; }
    }

    /// <summary>
    /// One claim line: sequence is an int, quantity and unit price are doubles, and category and
    /// product are free-text wrappers.
    /// </summary>
    public class item
    {
        public category category { get; set; }
        public productOrService productOrService { get; set; }
        public quantity quantity { get; set; }
        public int sequence { get; set; }
        public unitPrice unitPrice { get; set; }
    }

    public class category
    {
        public string text { get; set; }
    }

    public class productOrService
    {
        public string text { get; set; }
    }

    public class quantity
    {
        public double value { get; set; }
    }

    public class unitPrice
    {
        public string currency { get; set; }
        public double value { get; set; }
    }

    public class total
    {
        public string currency { get; set; }
        public double value { get; set; }
    }

    public class patient
    {
        public string reference { get; set; }
    }

    public class type3
    {
        public string text { get; set; }
    }

    /// <summary>
    /// Flat form of a claim line, with category and service as plain strings, quantity as an int
    /// and unit price as a double.
    /// </summary>
    public class Salrecitem
    {
        public string category { get; set; }
        public int quantity { get; set; }
        public int sequence { get; set; }
        public string service { get; set; }
        public double unitPrice { get; set; }
    }

    /// <summary>
    /// A supporting-information entry: a coded category plus an attachment whose content type,
    /// data, hash and title are strings.
    /// </summary>
    public class supportingInfo1
    {
        public scategory category { get; set; }
        public valueAttachment valueAttachment { get; set; }
    }

    public class scategory
    {
        public List<scoding> coding { get; set; }
        public string text { get; set; }
    }

    public class scoding
    {
        public string code { get; set; }
        public string display { get; set; }
    }

    public class valueAttachment
    {
        public string contentType { get; set; }
        public DateTime creation { get; set; }
        public string data { get; set; }
        public string hash { get; set; }
        public string title { get; set; }
    }

    public class Claim2Response_dt1
    {
        public string patientid { get; set; }
        public string inv_no { get; set; }
        public string claim_code { get; set; }
        public int userid { get; set; }
        public DateTime init { get; set; }
        public DateTime final { get; set; }
        public int ipd { get; set; }
    }
}
