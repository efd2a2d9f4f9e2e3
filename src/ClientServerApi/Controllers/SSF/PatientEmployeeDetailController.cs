/*
 * Fetches a patient's employer list from a remote claim service over HTTP and returns it as flat
 * company records. The static Get23 picks HIB or SSF settings, builds a client with Basic
 * authentication and one extra header, GETs Employee/{id}/, and deserializes the JSON into the
 * nested classes below. It then projects the first entry of each inner company list into a
 * companyDetail. The GET action calls Get23 with "SSF" and returns the list as its response body.
 */
using belmedor.api.Belmedor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web;
using System.Web.Http;

namespace ClientServerApi.Controllers.SSF
{
    public class PatientEmployeeDetailController : ApiController
    {
        public static List<companyDetail> Get23(string patientid, string claim_system)
        {
            // Any claim_system other than exactly "HIB" selects the SSF settings, including null
            // or a differently cased value.
            string API_BASE_URL = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url;
            string API_BASE_URL_ = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url_ : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url_;
            string REQUEST_HEADER_KEY = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_key : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_key;
            string REQUEST_HEADER_KEY_VALUE = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_value : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_value;
            string username = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_username : belmedor.api.Belmedor.ConfigSettings.Current.ssf_username;
            string password = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_password : belmedor.api.Belmedor.ConfigSettings.Current.ssf_password;

            // Each call creates its own HttpClient and disposes it when the call returns.
            using (var httpClient = new HttpClient())
            {
                CertificateValidation.Register();
                SecurityProtocolType currentProtocol = ServicePointManager.SecurityProtocol;

                // The base address comes from API_BASE_URL, while the request path below is built
                // from API_BASE_URL_. An absolute requestUri overrides this base, and a relative
                // one is resolved against it.
                httpClient.BaseAddress = new Uri(API_BASE_URL);

                // The Basic credential is ASCII "username:password" in Base64, so "u:p" becomes
                // "dTpw". Non-ASCII characters become '?'.
                var byteArray = Encoding.ASCII.GetBytes(username + ":" + password);
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                httpClient.DefaultRequestHeaders.Add(REQUEST_HEADER_KEY, REQUEST_HEADER_KEY_VALUE);

                // Escaping keeps the id a single path segment, so "a/b" is sent as "a%2Fb".
                string enpointCall = Uri.EscapeDataString(patientid);
                string requestUri = API_BASE_URL_ + "Employee/" + enpointCall + "/";

                // Blocking on .Result makes this static helper synchronous, and the calling thread
                // waits for the response.
                HttpResponseMessage response = httpClient.GetAsync(requestUri).Result;

                // A non-2xx status throws HttpRequestException here before the body is read.
                response.EnsureSuccessStatusCode();
                var stringResult = response.Content.ReadAsStringAsync().Result;

                Root PatientInfo = JsonConvert.DeserializeObject<Root>(stringResult);
                string companyname = PatientInfo.company.FirstOrDefault()?.FirstOrDefault()?.E_SSID;
                string chfid = PatientInfo.CHFID;
                List<Company> CompanyDataInfo = PatientInfo.company.FirstOrDefault();
                List<companyDetail> companyDetailedInfo = new List<companyDetail>();
                // Only the first element of each inner list is taken, so [[A,B],[C]] yields A and
                // C. A null company list throws NullReferenceException, and an empty inner list
                // throws ArgumentOutOfRangeException.
                foreach (List<Company> item in PatientInfo.company)
                {
                    string name = item[0].name;
                    string E_SSID = item[0].E_SSID;
                    string fullUrl = item[0].fullUrl;
                    string status = item[0].status;

                    companyDetailedInfo.Add(new companyDetail()
                    {
                        E_SSID = E_SSID,
                        fullUrl = fullUrl,
                        name = name,
                        status = status
                    });
                }

                return companyDetailedInfo;
            }
        }

        [HttpGet]
        [Route("api/PatientEmployeeDetail")]
        public IHttpActionResult PatientEmployeeDetail(string patientid)
        {
            // This endpoint is fixed to the SSF settings.
            List<companyDetail> PatientDetail = Get23(patientid, "SSF");
            return Ok(PatientDetail);
        }

        public class Coding
        {
            public string code { get; set; }
        }

        public class Identifier
        {
            public Type type { get; set; }
            public string use { get; set; }
            public string value { get; set; }
        }

        public class Root
        {
            public string resourceType { get; set; }
            public string CHFID { get; set; }
            /// <summary>
            /// Family and company are arrays of arrays in the JSON, so each outer entry is itself a
            /// list.
            /// </summary>
            public List<List<Family>> Family { get; set; }
            public string FamilyId { get; set; }
            public List<List<Company>> company { get; set; }
            public string id { get; set; }
            public List<Identifier> identifier { get; set; }
            public string last_name { get; set; }
            public string other_names { get; set; }
        }

        public class Type
        {
            public List<Coding> coding { get; set; }
        }

        public class Company
        {
            public string fullUrl { get; set; }
            public string E_SSID { get; set; }
            public string name { get; set; }
            public string status { get; set; }
        }

        public class Family
        {
            public string name { get; set; }
            public bool IsHead { get; set; }
            public string CHFID { get; set; }
        }

        /// <summary>
        /// Flat shape returned to callers, holding the four fields copied from one Company.
        /// </summary>
        public class companyDetail
        {
            public string name { get; set; }
            public string E_SSID { get; set; }
            public string fullUrl { get; set; }
            public string status { get; set; }
        }
    }
}
