/*
 * Sends a CoverageEligibilityRequest for one patient to whichever claim system the configuration
 * names, and turns the reply into flat per-insurance records. Each entry path repeats the same
 * steps: pick the HIB or SSF settings, build an HttpClient with Basic credentials and an extra
 * configured header, serialize an Eligibility body, POST it, and throw on a non-success status.
 * The KYC update path adds a second extension that carries a JSON command. The check path returns
 * the raw reply text. The Get path deserializes the reply into EligibilityData and maps each
 * insurance entry to an EligiblilitysDt. The nested classes are the JSON shapes for the request
 * and the reply.
 */
using belmedor.api.Belmedor;
using Newtonsoft.Json;
using System.Web.Http;
using System.Collections.Generic;
using belmedor.api.Belmedor.Helpers;
using System;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Text;
using System.Net.Security;
using System.Web.Http.Description;
using System.Net.Http.Headers;
using static System.Net.Mime.MediaTypeNames;
using Dapper;
using System.Data.SqlClient;

namespace ClientServerApi.Controllers.SSF
{
    /// <summary>
    /// Each call builds and disposes its own HttpClient, so no client is shared between calls; the
    /// only common input is ConfigSettings.Current.
    /// </summary>
    public class SsfKycUpdateController : ApiController
    {
        /// <summary>
        /// Posts a request that carries the KYC command for patientid. When posted is true, it
        /// walks the reply's insurance entries and builds one EligiblilitysDt per entry, with
        /// userid and the claim system stamped on it. When posted is false, the request is still
        /// sent and the reply deserialized, but no records are built.
        /// </summary>
        public static void UpdateKyc(string patientid, int userid, Boolean posted)
        {
        // Only the exact, case-sensitive value "HIB" selects the hib_* settings; any other value,
        // including null, selects the ssf_* settings for every line below.
        string claimsystems = ConfigSettings.Current.claim_system;
        string apiUrl = claimsystems == "HIB" ? ConfigSettings.Current.hib_api_url : ConfigSettings.Current.ssf_api_url;
        string urlAddress = claimsystems == "HIB" ? ConfigSettings.Current.hib_api_url_ : ConfigSettings.Current.ssf_api_url_;
        string headerkey = claimsystems == "HIB" ? ConfigSettings.Current.hib_request_header_key : ConfigSettings.Current.ssf_request_header_key;
        string headervalue = claimsystems == "HIB" ? ConfigSettings.Current.hib_request_header_value : ConfigSettings.Current.ssf_request_header_value;
        string username = claimsystems == "HIB" ? ConfigSettings.Current.hib_username : ConfigSettings.Current.ssf_username;
        string password = claimsystems == "HIB" ? ConfigSettings.Current.hib_password : ConfigSettings.Current.ssf_password;
        // The client is disposed at the end of this block, so both the request and the read of the
        // reply must finish inside it, which the blocking .Result calls ensure.
        using (var client = new HttpClient())
            {
                var securityProtocolType = ServicePointManager.SecurityProtocol;
                // The POST target is urlAddress plus a fixed path. If that is relative it is
                // resolved against this BaseAddress; if it is absolute, BaseAddress has no effect.
                client.BaseAddress = new Uri(apiUrl);
                // Basic credentials are user:password encoded as ASCII and then as Base64; for
                // user "u" and password "p", the bytes of "u:p" encode to "dTpw". Any non-ASCII
                // character in either value becomes '?' under ASCII encoding.
                var credentials = Encoding.ASCII.GetBytes(username + ":" + password);
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(credentials));
                // Add throws if headerkey is null, empty or not a valid header name, so both
                // header settings must be filled in for the active claim system.
                client.DefaultRequestHeaders.Add(headerkey, headervalue);

                // Newtonsoft writes property names as declared, so these lowercase members become
                // the body's keys; with patientid "123" the body is
                // {"resourceType":"CoverageEligibilityRequest","patient":{"reference":"Patient/123"},"extension":[...]}.
                var eligibility = new Eligibility();
                eligibility.resourceType = "CoverageEligibilityRequest";
                var patientdt = new patient();
                patientdt.reference = "Patient/" + patientid;
                eligibility.patient = patientdt;

                var extension = new List<extension>();
                // visitDate is taken from the server's local clock, formatted as four-digit year,
                // two-digit month and two-digit day joined by hyphens.
                extension.Add(new extension { url = "visitDate", valueString = DateTime.Now.ToString("yyyy-MM-dd") });
                // The command is serialized to JSON text first and then embedded as a string, so
                // it is encoded twice in the body; with patientid "123" the valueString is
                // {"cmd_action":"action.doKycUpdate","chfId":"123"}. RequestEligibility and Get
                // send only the visitDate extension.
                extension.Add(new extension { url = "fhir/extensions/extEncStrJSON", valueString = JsonConvert.SerializeObject(new { cmd_action = "action.doKycUpdate", chfId = patientid }) });
      
                eligibility.extension = extension;

                string data_get = JsonConvert.SerializeObject(eligibility);
                var buffer = new StringContent(data_get, Encoding.UTF8, "application/json");
                // .Result blocks the calling thread. A transport failure surfaces wrapped in an
                // AggregateException, while a reply with a non-2xx status reaches
                // EnsureSuccessStatusCode and throws HttpRequestException there.
                var response = client.PostAsync(urlAddress + "CoverageEligibilityRequest/", buffer).Result;
                response.EnsureSuccessStatusCode();

                var responseString = response.Content.ReadAsStringAsync().Result;
                // Newtonsoft matches reply keys to these classes without regard to case and
                // ignores unknown keys, so only the fields declared in EligibilityData and its
                // nested classes are kept.
                var data_dt = JsonConvert.DeserializeObject<EligibilityData>(responseString);
                var type = data_dt.resourceType;
                // i tracks the foreach position so that each entry can be reached by index. It
                // must be incremented exactly once per pass, or the fields would be read from the
                // wrong entry.
                int i = 0;
                if (posted == true)
                {
                    // A reply without an insurance list makes this throw a NullReferenceException;
                    // an empty list builds no records.
                    foreach (var iteminsurance in data_dt.insurance)
                    {
                        // The first extension of an entry is taken as the scheme, whatever its
                        // key: its url becomes schemeNameUrl and its valueString becomes
                        // schemeName. An entry with no extensions makes this index throw.
                        var url = data_dt.insurance[i].extension[0].url;
                        var nameofinusrance = data_dt.insurance[i].extension[0].valueString;
                        var opdBalance = "0.00";
                        var ipdBalance = "0.00";
                        // Both balances default to "0.00" and are overwritten by any extension
                        // whose url is exactly OPDBalance or IPDBalance; if a key repeats, the
                        // last one wins. Example: extensions [{scheme}, {OPDBalance, "250.5"}]
                        // give an OPD balance of 250.5 and an IPD balance of 0.
                        foreach (var extensionDt in data_dt.insurance[i].extension)
                        {
                            if (extensionDt.url == "OPDBalance") {
                                opdBalance = extensionDt.valueString;
                            }
                            if (extensionDt.url == "IPDBalance")
                            {
                                ipdBalance = extensionDt.valueString;
                            }
                        }
                        // Only the first item and its first benefit are read, so each insurance
                        // entry needs at least one of each. The amounts arrive as strings and are
                        // converted below.
                        var allowedMoney = data_dt.insurance[i].item[0].benefit[0].allowedMoney.value;
                        var usedMoney = data_dt.insurance[i].item[0].benefit[0].usedMoney.value;
                        var category = data_dt.insurance[i].item[0].category;
                        var inforce = data_dt.insurance[i].inforce;
                        i++;
                        var eligiblilitysDt = new EligiblilitysDt();
                        eligiblilitysDt.allowedMoney = Convert.ToDouble(allowedMoney);
                        eligiblilitysDt.usedMoney = Convert.ToDouble(usedMoney);
                        eligiblilitysDt.reference = "";
                        eligiblilitysDt.schemeName = nameofinusrance;
                        eligiblilitysDt.schemeNameUrl = url;
                        eligiblilitysDt.id = patientid;
                        eligiblilitysDt.userid = userid;
                        eligiblilitysDt.inforce = inforce;
                        eligiblilitysDt.claim_system = claimsystems;
                        eligiblilitysDt.OPDBalance = Convert.ToDouble(opdBalance);
                        eligiblilitysDt.IPDBalance = Convert.ToDouble(ipdBalance);
                    }
                }
            }
        }


        /// <summary>
        /// This is the request body; its property names double as the JSON keys that are sent.
        /// </summary>
        public class Eligibility
        {
            public string resourceType { get; set; }
            public patient patient { get; set; }
            public List<extension> extension { get; set; }
        }
        public class patient
        {
            public string reference { get; set; }
        }
        /// <summary>
        /// This is the reply shape. Only resourceType and the insurance list are mapped; each
        /// insurance entry carries extensions for the scheme name and balances, an inforce flag,
        /// and items with benefit amounts.
        /// </summary>
        public class EligibilityData
        {
            public string resourceType { get; set; }
            public List<insurance> insurance { get; set; }
        }
        public class insurance
        {
            public List<extension> extension { get; set; }
            public bool inforce { get; set; }
            public List<item> item { get; set; }
        }
        public class item
        {
            public List<benefit> benefit { get; set; }
            public category category { get; set; }
        }
        public class benefit
        {
            public allowedMoney allowedMoney { get; set; }
            public usedMoney usedMoney { get; set; }
        }
        /// <summary>
        /// A name/value pair used both in the request and inside each reply insurance entry; url
        /// acts as the key and valueString as its text value.
        /// </summary>
        public class extension
        {
            public string url { get; set; }
            public string valueString { get; set; }

        }
        public class benefitBalance
        {
            public category category { get; set; }
            public List<financial> financial { get; set; }
        }
        public class contract
        {
            public string reference { get; set; }
        }
        public class category
        {
            public string text { get; set; }
        }
        public class financial
        {
            public string text { get; set; }
            public allowedMoney allowedMoney { get; set; }
            public usedMoney usedMoney { get; set; }
        }
        /// <summary>
        /// Amounts are kept as strings, as they arrive in the reply, and are converted to double
        /// only when copied into EligiblilitysDt.
        /// </summary>
        public class allowedMoney
        {
            public string value { get; set; }
        }
        public class usedMoney
        {
            public string value { get; set; }
        }
        /// <summary>
        /// A flat record built for each insurance entry. reference is set to an empty string on
        /// every path shown; userid is set by UpdateKyc and stays 0 in records returned by Get.
        /// </summary>
        public class EligiblilitysDt
        {
            public string id { get; set; }
            public double allowedMoney { get; set; }
            public double OPDBalance { get; set; }
            public double IPDBalance { get; set; }
            public double usedMoney { get; set; }
            public string reference { get; set; }
            public string schemeNameUrl { get; set; }
            public string schemeName { get; set; }
            public int userid { get; set; }
            public Boolean inforce { get; set; }
            public string claim_system { get; set; }
        }

        //To update KYC
        [HttpPost]
        [Route("api/CoverageEligibilityKYC")]
        public IHttpActionResult post(string patientid, int userid)
        {
            // patientid and userid are simple types, so Web API binds them from the query string.
            // posted is passed as true so that the reply entries are mapped. Any exception from
            // UpdateKyc propagates instead of reaching Ok.
            UpdateKyc(patientid, userid, true);
            return Ok();
        }

        //Eligibility Check
        public static string RequestEligibility(string patientid) {

            string claimsystems = ConfigSettings.Current.claim_system;
            string apiUrl = claimsystems == "HIB" ? ConfigSettings.Current.hib_api_url : ConfigSettings.Current.ssf_api_url;
            string urlAddress = claimsystems == "HIB" ? ConfigSettings.Current.hib_api_url_ : ConfigSettings.Current.ssf_api_url_;
            string headerkey = claimsystems == "HIB" ? ConfigSettings.Current.hib_request_header_key : ConfigSettings.Current.ssf_request_header_key;
            string headervalue = claimsystems == "HIB" ? ConfigSettings.Current.hib_request_header_value : ConfigSettings.Current.ssf_request_header_value;
            string username = claimsystems == "HIB" ? ConfigSettings.Current.hib_username : ConfigSettings.Current.ssf_username;
            string password = claimsystems == "HIB" ? ConfigSettings.Current.hib_password : ConfigSettings.Current.ssf_password;

            // Returns the reply body exactly as received. Unlike UpdateKyc, it sends only the
            // visitDate extension and deserializes nothing.
            string responseString = "";
            using (var client = new HttpClient())
            {
                var securityProtocolType = ServicePointManager.SecurityProtocol;
                client.BaseAddress = new Uri(apiUrl);
                var credentials = Encoding.ASCII.GetBytes(username + ":" + password);
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(credentials));
                client.DefaultRequestHeaders.Add(headerkey, headervalue);

                var eligibility = new Eligibility();
                eligibility.resourceType = "CoverageEligibilityRequest";
                var patientdt = new patient();
                patientdt.reference = "Patient/" + patientid;
                eligibility.patient = patientdt;

                var extension = new List<extension>();
                extension.Add(new extension { url = "visitDate", valueString = DateTime.Now.ToString("yyyy-MM-dd") });

                eligibility.extension = extension;

                string data_get = JsonConvert.SerializeObject(eligibility);
                var buffer = new StringContent(data_get, Encoding.UTF8, "application/json");
                var response = client.PostAsync(urlAddress + "CoverageEligibilityRequest/", buffer).Result;
                response.EnsureSuccessStatusCode();

                responseString = response.Content.ReadAsStringAsync().Result;
            }
            return responseString;
        }


        [HttpGet]
        [Route("api/CoverageEligibilityCheckKYC")]
        public IHttpActionResult CoverageEligibilityCheck(string patientid) {
            // The reply JSON is placed in data as a string, so the caller receives it encoded
            // inside another JSON document and must parse it a second time. patientid is bound
            // from the query string.
            var response = RequestEligibility(patientid);
            return Ok(new { data = response });
        }

        //For KYC Data Get
        [HttpGet]
        [Route("api/EligibilityCheckKYC/{patientid}")]
     
        public IHttpActionResult Get(string patientid) {
            // Sends the same request body as RequestEligibility, then maps every insurance entry
            // into the list returned as data. Here patientid comes from the route segment.
            string claimsystems = ConfigSettings.Current.claim_system;
            string apiUrl = claimsystems == "HIB" ? ConfigSettings.Current.hib_api_url : ConfigSettings.Current.ssf_api_url;
            string urlAddress = claimsystems == "HIB" ? ConfigSettings.Current.hib_api_url_ : ConfigSettings.Current.ssf_api_url_;
            string headerkey = claimsystems == "HIB" ? ConfigSettings.Current.hib_request_header_key : ConfigSettings.Current.ssf_request_header_key;
            string headervalue = claimsystems == "HIB" ? ConfigSettings.Current.hib_request_header_value : ConfigSettings.Current.ssf_request_header_value;
            string username = claimsystems == "HIB" ? ConfigSettings.Current.hib_username : ConfigSettings.Current.ssf_username;
            string password = claimsystems == "HIB" ? ConfigSettings.Current.hib_password : ConfigSettings.Current.ssf_password;
            var eligiblilitysDt = new EligiblilitysDt();
            var eligiblilitysDts = new List<EligiblilitysDt>();
            using (var client = new HttpClient())
            {
                var securityProtocolType = ServicePointManager.SecurityProtocol;
                client.BaseAddress = new Uri(apiUrl);
                var credentials = Encoding.ASCII.GetBytes(username + ":" + password);
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(credentials));
                client.DefaultRequestHeaders.Add(headerkey, headervalue);

                var eligibility = new Eligibility();
                eligibility.resourceType = "CoverageEligibilityRequest";
                var patientdt = new patient();
                patientdt.reference = "Patient/" + patientid;
                eligibility.patient = patientdt;

                var extension = new List<extension>();
                extension.Add(new extension { url = "visitDate", valueString = DateTime.Now.ToString("yyyy-MM-dd") });
         
                eligibility.extension = extension;

                string data_get = JsonConvert.SerializeObject(eligibility);
                var buffer = new StringContent(data_get, Encoding.UTF8, "application/json");
                var response = client.PostAsync(urlAddress + "CoverageEligibilityRequest/", buffer).Result;
                response.EnsureSuccessStatusCode();

                var responseString = response.Content.ReadAsStringAsync().Result;
                var data_dt = JsonConvert.DeserializeObject<EligibilityData>(responseString);
                var type = data_dt.resourceType;
               
                int i = 0;
                // Uses the same mapping as UpdateKyc, except that userid is not set and each
                // record is added to eligiblilitysDts. An empty insurance list returns data as an
                // empty array.
                foreach (var iteminsurance in data_dt.insurance)
                {
                    var url = data_dt.insurance[i].extension[0].url;
                    var nameofinusrance = data_dt.insurance[i].extension[0].valueString;
                    var opdBalance = "0.00";
                    var ipdBalance = "0.00";
                    foreach (var extensionDt in data_dt.insurance[i].extension)
                    {
                        if (extensionDt.url == "OPDBalance")
                        {
                            opdBalance = extensionDt.valueString;
                        }
                        if (extensionDt.url == "IPDBalance")
                        {
                            ipdBalance = extensionDt.valueString;
                        }
                    }
                    var allowedMoney = data_dt.insurance[i].item[0].benefit[0].allowedMoney.value;
                    var usedMoney = data_dt.insurance[i].item[0].benefit[0].usedMoney.value;
                    var category = data_dt.insurance[i].item[0].category;
                    var inforce = data_dt.insurance[i].inforce;
                    i++;
                    // A new instance is created for each entry, so every list element is a
                    // separate object. Reusing one instance would leave the list holding the same
                    // record several times, all showing the last entry.
                    eligiblilitysDt = new EligiblilitysDt();
                    eligiblilitysDt.allowedMoney = Convert.ToDouble(allowedMoney);
                    eligiblilitysDt.usedMoney = Convert.ToDouble(usedMoney);
                    eligiblilitysDt.reference = "";
                    eligiblilitysDt.schemeName = nameofinusrance;
                    eligiblilitysDt.schemeNameUrl = url;
                    eligiblilitysDt.id = patientid;
                    eligiblilitysDt.inforce = inforce;
                    eligiblilitysDt.claim_system = claimsystems;
                    eligiblilitysDt.OPDBalance = Convert.ToDouble(opdBalance);
                    eligiblilitysDt.IPDBalance = Convert.ToDouble(ipdBalance);
                    eligiblilitysDts.Add(eligiblilitysDt);
                }
            
            }
            // Serialized as {"data":[...]}, with one object per insurance entry, in reply order.
            return Ok(new { data=eligiblilitysDts });
        }
    }
}
