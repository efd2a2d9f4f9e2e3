/*
 * Asks an external claims API whether a patient has insurance coverage, and turns the reply into
 * one row per insurance entry. Each path builds the same JSON CoverageEligibilityRequest for the
 * patient, dated with the server's local date. It sends the request with Basic credentials plus
 * one configured header and blocks on the result. POST api/CoverageEligibility runs Get1, which
 * picks HIB or SSF settings by claim_system, stores every row through a stored procedure and
 * returns the rows. GET api/CoverageEligibilityCheck returns the raw reply text, and GET
 * api/EligibilityCheck/{patientid} always uses SSF settings and returns rows without storing them.
 */
using belmedor.api.Belmedor;
using belmedor.api.Belmedor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Net;
using System.Data;
using System.Web;
using IC = System.Collections.Generic.IComparer<object>;
namespace ClientServerApi.SSF
{
    /// <summary>
    /// Web API controller whose nested classes give the JSON shapes for the outgoing request, the
    /// parsed reply and the returned row.
    /// </summary>
    public class CoverageEligibilityRequestController : System.Web.Http.ApiController
    {

        /// <summary>
        /// Sends the request, then parses the reply and stores each insurance entry only when
        /// posted is true. When posted is false the request still goes out, but the reply is
        /// ignored and an empty list comes back. Example: a reply with two insurance entries gives
        /// two stored procedure calls and a list of two rows.
        /// </summary>
        public List<EligiblilitysDt> Get1(string patientid, int userid, bool posted)
        {
            // Only the exact, case-sensitive value "HIB" selects the HIB settings; any other
            // value, null included, selects every SSF setting below.
            var claim_system = ConfigSettings.Current.claim_system;
            var api_url = claim_system == "HIB" ? ConfigSettings.Current.hib_api_url : ConfigSettings.Current.ssf_api_url;
            var api_url_ = claim_system == "HIB" ? ConfigSettings.Current.hib_api_url_ : ConfigSettings.Current.ssf_api_url_;
            var request_header_key = claim_system == "HIB" ? ConfigSettings.Current.hib_request_header_key : ConfigSettings.Current.ssf_request_header_key;
            var request_header_value = claim_system == "HIB" ? ConfigSettings.Current.hib_request_header_value : ConfigSettings.Current.ssf_request_header_value;
            var ssf_username = claim_system == "HIB" ? ConfigSettings.Current.hib_username : ConfigSettings.Current.ssf_username;
            var ssf_password = claim_system == "HIB" ? ConfigSettings.Current.hib_password : ConfigSettings.Current.ssf_password;

            EligiblilitysDt returnDt = new EligiblilitysDt();
            List<EligiblilitysDt> returnDts = new List<EligiblilitysDt>();
            using (var httpClient = new HttpClient())
            {
                var originalSecurityProtocol = ServicePointManager.SecurityProtocol;
                // BaseAddress is used only if api_url_ below is a relative URI, which HttpClient
                // then resolves against api_url; an absolute api_url_ overrides it.
                httpClient.BaseAddress = new Uri(api_url);
                // Credentials are joined as "username:password" and Base64-encoded for the Basic
                // scheme; Encoding.ASCII turns any non-ASCII character into '?'.
                var byteArray = System.Text.Encoding.ASCII.GetBytes(ssf_username + ":" + ssf_password);
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                httpClient.DefaultRequestHeaders.Add(request_header_key, request_header_value);

                // Serialises to a body like
                // {"resourceType":"CoverageEligibilityRequest","patient":{"reference":"Patient/123"},"extension":[{"url":"visitDate","valueString":"yyyy-MM-dd"}]}
                // for patient id 123.
                Eligibility dr = new Eligibility();
                dr.resourceType = "CoverageEligibilityRequest";
                patient p = new patient();
                p.reference = "Patient/" + patientid;
                dr.patient = p;
                var loc = new List<extension>();
                loc.Add(new extension { url = "visitDate", valueString = DateTime.Now.ToString("yyyy-MM-dd") });
                dr.extension = loc;
                string body = JsonConvert.SerializeObject(dr);

                var contentPost = new StringContent(body, System.Text.Encoding.UTF8, "application/json");
                // Blocks on the async call; EnsureSuccessStatusCode throws HttpRequestException on
                // any non-2xx status, so nothing is parsed, stored or returned in that case.
                HttpResponseMessage result = httpClient.PostAsync(api_url_ + "CoverageEligibilityRequest/", contentPost).Result;
                result.EnsureSuccessStatusCode();
                string resultContent = result.Content.ReadAsStringAsync().Result;
                // A null or empty reply deserialises to null, and a reply with no insurance array
                // leaves insurance null; either one makes the loop below throw.
                var Eligibility = JsonConvert.DeserializeObject<EligibilityData>(resultContent);
                string resourceType = Eligibility.resourceType;



                // n advances once per pass, so insurance[n] is always the same entry as the loop
                // variable.
                int n = 0;
                if (posted)
                {
                    foreach (var i in Eligibility.insurance)
                    {


                        // The scheme comes from the first extension of the entry; an empty or
                        // missing extension list throws here.
                        string schemeNameUrl = Eligibility.insurance[n].extension[0].url;
                        string schemeName = Eligibility.insurance[n].extension[0].valueString;

                        // A balance stays "0.00" when its extension is absent; if a url appears
                        // more than once, the last value wins.
                        string OPDBalance = "0.00";
                       string IPDBalance = "0.00";
                        foreach (var i_ in Eligibility.insurance[n].extension)
                        {
                            if (i_.url == "OPDBalance")
                            {
                                OPDBalance = i_.valueString;
                            }
                            if (i_.url == "IPDBalance")
                            {
                                IPDBalance = i_.valueString;
                            }
                        }
                        // Only the first benefit of the first item is read. Example: allowedMoney
                        // "5000" and usedMoney "1200.5" become 5000.0 and 1200.5, parsed with the
                        // server's current culture.
                        string allowedMoney = Eligibility.insurance[n].item[0].benefit[0].allowedMoney.value;
                        string usedMoney = Eligibility.insurance[n].item[0].benefit[0].usedMoney.value;
                        var category = Eligibility.insurance[n].item[0].category;
                        var inforce = Eligibility.insurance[n].inforce;
                        n++;

                        // returnDt is one object reused for every entry, so every field is
                        // overwritten on each pass.
                        returnDt.allowedMoney = Convert.ToDouble(allowedMoney);
                        returnDt.usedMoney = Convert.ToDouble(usedMoney);
                        returnDt.reference = "";
                        returnDt.schemeName = schemeName;
                        returnDt.schemeNameUrl = schemeNameUrl;
                        returnDt.id = patientid;
                        returnDt.userid = userid;
                        returnDt.inforce = inforce;
                        returnDt.claim_system = claim_system;
                        returnDt.OPDBalance = Convert.ToDouble(OPDBalance);
                        returnDt.IPDBalance = Convert.ToDouble(IPDBalance);
                        // The whole row object is passed as the parameter object, once per
                        // insurance entry and before the row is added to the list.
                        int result1 = DapperHelper.ExecuteStoredProcedure("sp_ssf_eligibilityInsert", returnDt);
                        // Adds a fresh copy because returnDt is overwritten on the next pass;
                        // adding returnDt itself would leave every list element equal to the last
                        // entry.
                        returnDts.Add(new EligiblilitysDt
                        {
                            allowedMoney = returnDt.allowedMoney,
                            usedMoney = returnDt.usedMoney,
                            reference = returnDt.reference,
                            schemeName = returnDt.schemeName,
                            schemeNameUrl = returnDt.schemeNameUrl,
                            id = returnDt.id,
                            userid = returnDt.userid,
                            inforce = returnDt.inforce,
                            claim_system = returnDt.claim_system,
                            OPDBalance = returnDt.OPDBalance,
                            IPDBalance = returnDt.IPDBalance
                        });
                    }
                }

            }
            return returnDts;

        }

        /// <summary>
        /// Sends the same request as Get1 with the same HIB or SSF choice and returns the reply
        /// body unparsed. A non-success status throws instead of returning.
        /// </summary>
        public static string RequestEligibility(string patientid)
        {
            // Same rule as in Get1: only the exact value "HIB" selects HIB settings.
            var claim_system = ConfigSettings.Current.claim_system;
            var api_url = claim_system == "HIB" ? ConfigSettings.Current.hib_api_url : ConfigSettings.Current.ssf_api_url;
            var api_url_ = claim_system == "HIB" ? ConfigSettings.Current.hib_api_url_ : ConfigSettings.Current.ssf_api_url_;
            var request_header_key = claim_system == "HIB" ? ConfigSettings.Current.hib_request_header_key : ConfigSettings.Current.ssf_request_header_key;
            var request_header_value = claim_system == "HIB" ? ConfigSettings.Current.hib_request_header_value : ConfigSettings.Current.ssf_request_header_value;
            var ssf_username = claim_system == "HIB" ? ConfigSettings.Current.hib_username : ConfigSettings.Current.ssf_username;
            var ssf_password = claim_system == "HIB" ? ConfigSettings.Current.hib_password : ConfigSettings.Current.ssf_password;

            // Stays empty only if the request fails before the body is read, and in that case an
            // exception leaves the method.
            string resultContent = "";
            using (var httpClient = new HttpClient())
            {
                var originalSecurityProtocol = ServicePointManager.SecurityProtocol;
                httpClient.BaseAddress = new Uri(api_url);
                var byteArray = System.Text.Encoding.ASCII.GetBytes(ssf_username + ":" + ssf_password);
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                httpClient.DefaultRequestHeaders.Add(request_header_key, request_header_value);

                Eligibility dr = new Eligibility();
                dr.resourceType = "CoverageEligibilityRequest";
                patient p = new patient();
                p.reference = "Patient/" + patientid;
                dr.patient = p;
                var loc = new List<extension>();
                loc.Add(new extension { url = "visitDate", valueString = DateTime.Now.ToString("yyyy-MM-dd") });
                dr.extension = loc;
                string body = JsonConvert.SerializeObject(dr);

                var contentPost = new StringContent(body, System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage result = httpClient.PostAsync(api_url_ + "CoverageEligibilityRequest/", contentPost).Result;
                result.EnsureSuccessStatusCode();
                resultContent = result.Content.ReadAsStringAsync().Result;
            }
            return resultContent;
        }
        /// <summary>
        /// Posting here always stores rows, because Get1 is called with posted set to true.
        /// </summary>
        [HttpPostAttribute]
        [RouteAttribute("api/CoverageEligibility")]
        public IHttpActionResult post(string patientid, int userid)
        {
            List<EligiblilitysDt> x = new List<EligiblilitysDt>();
            x = Get1(patientid, userid, true);
           
            return Ok(x);
        }


        [HttpGetAttribute]
        [RouteAttribute("api/CoverageEligibilityCheck")]
        public IHttpActionResult CoverageEligibilityCheck(string patientid)
        {
            // The raw JSON text is wrapped in DataAnswer as a string, not parsed into rows.
            string res = RequestEligibility(patientid);

            return Ok(new DataAnswer<string>(res));
        }

        /// <summary>
        /// Reads SSF settings directly, whatever claim_system is configured, and writes nothing to
        /// the database.
        /// </summary>
        [HttpGetAttribute]
		[RouteAttribute("api/EligibilityCheck/{patientid}")]
		public IHttpActionResult Get(string patientid)
		{
            // This fixed value is copied into each returned row's claim_system.
            var claim_system = "SSF";
            var api_url = ConfigSettings.Current.ssf_api_url;
            var api_url_ = ConfigSettings.Current.ssf_api_url_;
            var request_header_key = ConfigSettings.Current.ssf_request_header_key;
            var request_header_value = ConfigSettings.Current.ssf_request_header_value;
            var ssf_username = ConfigSettings.Current.ssf_username;
            var ssf_password = ConfigSettings.Current.ssf_password;

            EligiblilitysDt returnDt = new EligiblilitysDt();
            List<EligiblilitysDt> returnDts = new List<EligiblilitysDt>();
            using (var httpClient = new HttpClient())
            {
                var originalSecurityProtocol = ServicePointManager.SecurityProtocol;
                httpClient.BaseAddress = new Uri(api_url);
                var byteArray = System.Text.Encoding.ASCII.GetBytes(ssf_username + ":" + ssf_password);
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                httpClient.DefaultRequestHeaders.Add(request_header_key, request_header_value);

                Eligibility dr = new Eligibility();
                dr.resourceType = "CoverageEligibilityRequest";
                patient p = new patient();
                p.reference = "Patient/" + patientid;
                dr.patient = p;
                var loc = new List<extension>();
                loc.Add(new extension { url = "visitDate", valueString = DateTime.Now.ToString("yyyy-MM-dd") });
                dr.extension = loc;
                string body = JsonConvert.SerializeObject(dr);

                var contentPost = new StringContent(body, System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage result = httpClient.PostAsync(api_url_ + "CoverageEligibilityRequest/", contentPost).Result;
                result.EnsureSuccessStatusCode();
                string resultContent = result.Content.ReadAsStringAsync().Result;
                var Eligibility = JsonConvert.DeserializeObject<EligibilityData>(resultContent);
                string resourceType = Eligibility.resourceType;



                int n = 0;

                // Parses entries with the same rules as Get1: first extension for the scheme,
                // "0.00" default balances, first item and first benefit for the amounts.
                foreach (var i in Eligibility.insurance)
                {
                    string schemeNameUrl = Eligibility.insurance[n].extension[0].url;
                    string schemeName = Eligibility.insurance[n].extension[0].valueString;
                    string OPDBalance = "0.00";
                    string IPDBalance = "0.00";
                    foreach (var i_ in Eligibility.insurance[n].extension)
                    {
                        if (i_.url == "OPDBalance")
                        {
                            OPDBalance = i_.valueString;
                        }
                        if (i_.url == "IPDBalance")
                        {
                            IPDBalance = i_.valueString;
                        }
                    }
                    string allowedMoney = Eligibility.insurance[n].item[0].benefit[0].allowedMoney.value;
                    string usedMoney = Eligibility.insurance[n].item[0].benefit[0].usedMoney.value;
                    var category = Eligibility.insurance[n].item[0].category;
                    var inforce = Eligibility.insurance[n].inforce;
                    n++;


                    // A new object for each entry, so no copy is needed before adding; userid is
                    // never set and stays 0.
                    returnDt = new EligiblilitysDt
                    {
                        allowedMoney = Convert.ToDouble(allowedMoney),
                        usedMoney = Convert.ToDouble(usedMoney),
                        reference = "",
                        schemeName = schemeName,
                        schemeNameUrl = schemeNameUrl,
                        id = patientid,
                        inforce = inforce,
                        claim_system = claim_system,
                        OPDBalance = Convert.ToDouble(OPDBalance),
                        IPDBalance = Convert.ToDouble(IPDBalance)
                    };
                    returnDts.Add(returnDt);
                }
            }
			// Rows are wrapped in DataAnswer, unlike the POST route, which returns the bare list.
			return Ok(new DataAnswer<List<EligiblilitysDt>>(returnDts));
		}

		/// <summary>
		/// Outgoing request body: the resource type, a patient reference and a list of url/value
		/// extensions carrying the visit date.
		/// </summary>
		public class Eligibility
        {
            public string resourceType { get; set; }
            public patient patient { get; set; }
            public List<extension> extension { get; set; }


        }
        /// <summary>
        /// Holds a reference string in the form "Patient/{id}".
        /// </summary>
        public class patient
        {
            public string reference { get; set; }
        }


        /// <summary>
        /// Reply shape; only resourceType and the insurance array are mapped, and other reply
        /// fields are dropped by the JSON reader.
        /// </summary>
        public class EligibilityData
        {
            public string resourceType { get; set; }
            public List<insurance> insurance { get; set; }



        }

        /// <summary>
        /// One insurance entry: its extensions give the scheme and balances, inforce is copied as
        /// is, and item supplies the money amounts.
        /// </summary>
        public class insurance
        {

            public List<extension> extension { get; set; }
            public bool inforce { get; set; }
            public List<item> item { get; set; }

        }
        /// <summary>
        /// One item of an insurance entry; the parsing code reads only its first benefit.
        /// </summary>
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
        /// Name/value pair used both in the request (visitDate) and in the reply (scheme,
        /// OPDBalance, IPDBalance).
        /// </summary>
        public class extension
        {
            public string url { get; set; }
            public string valueString { get; set; }



        }
        /// <summary>
        /// Shape for a category with a list of financial entries, each holding text plus allowed
        /// and used amounts.
        /// </summary>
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
        public class allowedMoney
        {
            public string value { get; set; }
        }
        public class usedMoney
        {
            public string value { get; set; }
        }
        /// <summary>
        /// Row returned to callers and, in Get1, handed to the stored procedure; balances and
        /// amounts are doubles parsed from the reply strings.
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
            /// <summary>
            /// Filled from the caller's userid in Get1 only; the GET route leaves it at 0.
            /// </summary>
            public int userid { get; set; }
            public bool inforce { get; set; }
            public string claim_system { get; set; }



        }

    }
}
