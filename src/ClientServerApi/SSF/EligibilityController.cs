/*
 * Queries a remote eligibility service for one patient, flattens the reply into an EligiblilitysDt
 * record and saves each insurance entry through a stored procedure. The POST action on
 * api/Eligibility calls Get1 with the claim system fixed to "HIB". Get1 picks one of two groups of
 * config settings and sends an EligibilityRequest JSON body with Basic credentials and a custom
 * header. It then walks the reply's extension list and insurance list. The nested classes define
 * the JSON shapes that Newtonsoft.Json writes and reads.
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
	public class EligibilityController : System.Web.Http.ApiController
	{

		public EligiblilitysDt Get1(string patientid, int userid, string claim_system)
		{
			// Only the exact, case-sensitive string "HIB" selects the HIB settings. Any other
			// value, null included, selects the SSF settings here and in the next five lookups.
			var api_url = claim_system == "HIB" ? ConfigSettings.Current.hib_api_url : ConfigSettings.Current.ssf_api_url;
			var api_url_ = claim_system == "HIB" ? ConfigSettings.Current.hib_api_url_ : ConfigSettings.Current.ssf_api_url_;
			var request_header_key = claim_system == "HIB" ? ConfigSettings.Current.hib_request_header_key : ConfigSettings.Current.ssf_request_header_key;
			var request_header_value = claim_system == "HIB" ? ConfigSettings.Current.hib_request_header_value : ConfigSettings.Current.ssf_request_header_value;
			var ssf_username = claim_system == "HIB" ? ConfigSettings.Current.hib_username : ConfigSettings.Current.ssf_username;
			var ssf_password = claim_system == "HIB" ? ConfigSettings.Current.hib_password : ConfigSettings.Current.ssf_password;

			EligiblilitysDt returnDt = new EligiblilitysDt();
			using (var httpClient = new HttpClient())
			{
				var originalSecurityProtocol = ServicePointManager.SecurityProtocol;
				httpClient.BaseAddress = new Uri(api_url);
				// The Basic credential is "username:password" as ASCII bytes, Base64-encoded and
				// sent on every request from this client.
				var byteArray = System.Text.Encoding.ASCII.GetBytes(ssf_username + ":" + ssf_password);
				httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
				httpClient.DefaultRequestHeaders.Add(request_header_key, request_header_value);

				Eligibility dr = new Eligibility();
				dr.resourceType = "EligibilityRequest";
				patient p = new patient();
				p.reference = "Patient/" + patientid;
				dr.patient = p;
				// For patient 123 this gives
				// {"resourceType":"EligibilityRequest","patient":{"reference":"Patient/123"}}.
				string body = JsonConvert.SerializeObject(dr);

				var contentPost = new StringContent(body, System.Text.Encoding.UTF8, "application/json");
				// The call blocks on the asynchronous post. EnsureSuccessStatusCode throws
				// HttpRequestException on any non-2xx status, so nothing is saved or returned in
				// that case.
				HttpResponseMessage result = httpClient.PostAsync(api_url_ + "EligibilityRequest/", contentPost).Result;
				result.EnsureSuccessStatusCode();
				string resultContent = result.Content.ReadAsStringAsync().Result;
				//variable declares
				string url = "";
				string valueString = "";
				string fsp = "";
				string district = "";
				string photoUrl = "";
				string registrationDate = "";

				int n = 0;
				var Eligibility = JsonConvert.DeserializeObject<EligibilityData>(resultContent);
				string resourceType = Eligibility.resourceType;
				// Extensions are matched by exact URL. When a URL repeats, the last value wins,
				// and unmatched entries are skipped. A null list makes the foreach throw.
				foreach (var i in Eligibility.extension)
				{
					url = Eligibility.extension[n].url;
					valueString = Eligibility.extension[n].valueString;
					if (url== "https://hib.gov.np/fhir/FHIE+extension+Profile+FSP")
                    {
						fsp = valueString;
                    }
					if (url== "https://hib.gov.np/fhir/FHIE+extension+Profile+District")
					{
						district = valueString;
					}
					if (url== "https://hib.gov.np/fhir/FHIE+extension+Profile+Photo+Url")
					{
						photoUrl = valueString;
					}
					if (url== "https://openimis.atlassian.net/wiki/spaces/OP/pages/960331779/FHIR+extension+registrationDate")
					{
						registrationDate = valueString;
					}
					n++;
				}
				
				// returnDt is one object reused across the loop. Each insurance entry overwrites
				// its fields and is inserted, so the caller gets the last entry's values. If the
				// list is empty, the caller gets a default object with a null id and zero amounts.
				foreach (var i in Eligibility.insurance)
				{
					string allowedMoney = i.benefitBalance[0].financial[0].allowedMoney.value;
					string usedMoney = i.benefitBalance[0].financial[0].usedMoney.value;
					string reference = i.contract.reference;
					returnDt.allowedMoney = Convert.ToDouble(allowedMoney);
					returnDt.usedMoney = Convert.ToDouble(usedMoney);
					returnDt.reference = reference;

					returnDt.id = patientid;
					returnDt.userid = userid;
					// The first insurance extension supplies the scheme name, and its valueDecimal
					// string is stored as schemeNameUrl.
					returnDt.schemeName = i.extension[0].valueString;
					returnDt.schemeNameUrl = i.extension[0].valueDecimal;
					returnDt.inforce = true;
					returnDt.claim_system = claim_system;
					returnDt.OPDBalance = 0;
					returnDt.IPDBalance = 0;
					returnDt.fsp = fsp;

					// Runs once per insurance entry, with the current fields of returnDt as the
					// parameters.
					int result1 = DapperHelper.ExecuteStoredProcedure("sp_ssf_eligibilityInsert", returnDt);
					n++;
				}

			}
			return returnDt;

		}
		/// <summary>
		/// patientid and userid are simple types, so Web API binds them from the query string, not
		/// the body.
		/// </summary>
		[HttpPostAttribute]
		[RouteAttribute("api/Eligibility")]
		public IHttpActionResult post(string patientid, int userid)
		{
			EligiblilitysDt x = new EligiblilitysDt();
			x = Get1(patientid, userid, "HIB");

			return Ok(x);
		}
		/// <summary>
		/// Request body that Get1 serializes.
		/// </summary>
		public class Eligibility
		{
			public string resourceType { get; set; }
			public patient patient { get; set; }


		}
		public class patient
		{
			public string reference { get; set; }
		}


		/// <summary>
		/// Reply shape that Get1 reads; the insurance and extension lists map from the JSON arrays
		/// of the same names.
		/// </summary>
		public class EligibilityData
		{
			public string resourceType { get; set; }
			public List<insurance> insurance { get; set; }
			public List<extension> extension { get; set; }


		}

		public class insurance
		{
			public List<benefitBalance> benefitBalance { get; set; }
			public contract contract { get; set; }
			public List<extension2> extension { get; set; }

		}
		/// <summary>
		/// Top-level reply extension; valueBoolean stays false when the JSON omits it.
		/// </summary>
		public class extension
		{
			public string url { get; set; }
			public bool valueBoolean { get; set; }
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
		/// Extension inside an insurance item, where valueDecimal is kept as a string.
		/// </summary>
		public class extension2
		{
			public string url { get; set; }
			public string valueDecimal { get; set; }
			public string valueString { get; set; }
		}

		/// <summary>
		/// Flattened result that is returned to the client and passed to the insert procedure. Get1
		/// always sets OPDBalance and IPDBalance to 0.
		/// </summary>
		public class EligiblilitysDt
		{
			public string id { get; set; }
			public double allowedMoney { get; set; }
			public double usedMoney { get; set; }
			public string reference { get; set; }
            public int userid { get; set; }
            public string schemeName { get; set; }
			public string schemeNameUrl { get; set; }
			public bool inforce { get; set; }
			public string claim_system { get; set; }
			public double OPDBalance { get; set; }
			public double IPDBalance { get; set; }
			public string fsp { get; set; }



		}

	}
}
