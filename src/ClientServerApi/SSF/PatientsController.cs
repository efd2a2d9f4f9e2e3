/*
 * Looks up patients on a remote claim service over HTTP and exposes those lookups as Web API
 * actions. Most helpers choose HIB or SSF settings from a claim-system value, while Get123 always
 * uses SSF. Each lookup reads the URLs, Basic credentials and extra header from
 * ConfigSettings.Current, sends GET Patient/ with an optional identifier query, and deserializes
 * the JSON into the nested Data, Entry and Resource classes below. Get2 and Get23 copy each entry
 * into one reused patientList and insert it through a stored procedure when a count by id is 0,
 * while Get23Get and Get123 only read. HIBAllGet runs Get23 for each member not yet stored.
 */
using System;
using System.Web.Http;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using belmedor.api.Belmedor.Helpers;
using ClientServerApi.Models;
using static belmedor.api.Belmedor.ConfigSettings;
using System.Net.Http.Headers;
using System.Linq;

namespace ClientServerApi.SSF
{
    public class PatientsController : ApiController
    {
        /// <summary>
        /// Reads the claim system from configuration instead of taking it as a parameter. Stores
        /// new patients and returns the raw response body, not the mapped record.
        /// </summary>
        public static async Task<string> Get2(string patientid)
        {
            string claim_system = belmedor.api.Belmedor.ConfigSettings.Current.claim_system;
            // Any claim_system other than exactly "HIB", including null or "hib", selects the SSF
            // settings.
            string api_url = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url;
            string api_url_ = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url_ : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url_;
            string request_header_key = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_key : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_key;
            string request_header_value = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_value : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_value;
            string username = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_username : belmedor.api.Belmedor.ConfigSettings.Current.ssf_username;
            string password = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_password : belmedor.api.Belmedor.ConfigSettings.Current.ssf_password;
            using (var client = new HttpClient())
            {
                // Requests go to api_url_ + "Patient/". BaseAddress, taken from api_url, only
                // matters when that string is a relative URI, because HttpClient resolves relative
                // request URIs against it.
                client.BaseAddress = new Uri(api_url);
                
                // This is Basic authentication: the ASCII bytes of "username:password",
                // Base64-encoded. Under Encoding.ASCII, any character outside ASCII is sent as
                // '?'.
                byte[] byteArray = Encoding.ASCII.GetBytes(username + ":" + password);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                // The configured extra header is sent on every request this client makes.
                client.DefaultRequestHeaders.Add(request_header_key, request_header_value);
                string patient_idendifier = "";
                if (patientid != null)
                {
                    // An id of length 0 or 1 adds no filter, so "7" and "" both query the plain
                    // Patient/ list. An id such as "AB 12" becomes "?identifier=AB%2012".
                    patient_idendifier = (patientid.Length > 1) ? "?identifier=" + Uri.EscapeDataString(patientid) : "";
                }
                var url = api_url_ + "Patient/" + patient_idendifier;
                var result = await client.GetAsync(url);
                // A non-2xx status throws HttpRequestException here, before any parsing or
                // database work.
                result.EnsureSuccessStatusCode();
                var resultContentString = await result.Content.ReadAsStringAsync();
                // Newtonsoft matches JSON names to these properties case-insensitively by default,
                // so a resourceType member fills Resourcetype.
                var model = JsonConvert.DeserializeObject<Data>(resultContentString);
                // One patientList instance serves every entry. Each pass overwrites its fields
                // before that entry's insert.
                patientList p = new patientList();
                // A missing entry array gives an empty loop, so nothing is stored.
                foreach (var ss in model.Entry ?? new List<Entry>())
                {
                    string s = model.Resourcetype;
                    // These indexers have no guard. An entry without an address, a name, a given
                    // name or at least two identifiers throws and ends the whole call, and earlier
                    // entries may already have been inserted.
                    string address = ss.Resource.Address[0].Text;
                    string family = ss.Resource.Name[0].Family;
                    string given = ss.Resource.Name[0].Given[0];
                    // The second identifier (index 1), not the first, becomes ssf_identity.
                    string identity = ss.Resource.identifier[1].value;
                    string birthdate = ss.Resource.BirthDate;
                    string Id = ss.Resource.Id;
                    string gender = ss.Resource.Gender;
                    string telephone = "";
                    // Telecom is read by position: element 0 becomes the telephone and element 1
                    // the email, whatever each element's System says. A missing list or element
                    // leaves an empty string.
                    try
                    {
                        telephone = ss.Resource.Telecom[0].Value;
                    }
                    catch
                    { }
                    string email = "";
                    try
                    {
                        email = ss.Resource.Telecom[1].Value;
                    }
                    catch
                    { }
                    p.address = ss.Resource.Address[0].Text;
                    p.family = ss.Resource.Name[0].Family;
                    p.given = given;
                    p.ssf_identity = identity;
                    p.birthdate = birthdate;
                    p.id = Id;
                    p.gender = gender;
                    p.telephone = telephone;
                    p.email = email;
                    // The first integer the procedure returns is taken as the count of stored rows
                    // for this id. If no row comes back, FirstOrDefault gives 0 and the insert
                    // still runs. An id that counts above 0 is not inserted again.
                    dynamic list = (DapperHelper.QueryStoredProcedure<int>("sp_ssf_patientCountById", (new { id = Id }))).FirstOrDefault(); ;
                    if (list == 0)
                    {
                        
                        DapperHelper.ExecuteStoredProcedure("sp_ssf_patientInsert", p);
                    }
                }

                return resultContentString;
            }


        }

        /// <summary>
        /// Runs the same request as Get2 for the system passed in, but blocks on .Result instead of
        /// awaiting. It also collects the FSP, district, photo and registration-date extensions. It
        /// returns the last mapped entry, or a blank patientList when there are no entries.
        /// </summary>
        public static patientList Get23(string patientid, string claim_system)
        {

            string api_url = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url;
            string api_url_ = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url_ : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url_;
            string request_header_key = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_key : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_key;
            string request_header_value = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_value : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_value;
            string username = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_username : belmedor.api.Belmedor.ConfigSettings.Current.ssf_username;
            string password = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_password : belmedor.api.Belmedor.ConfigSettings.Current.ssf_password;
            patientList p = new patientList();

            using (var client = new HttpClient())
            {
                client.BaseAddress = new Uri(api_url);
               
                byte[] byteArray = Encoding.ASCII.GetBytes(username + ":" + password);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                client.DefaultRequestHeaders.Add(request_header_key, request_header_value);
                string patient_idendifier = "";
                if (patientid != null)
                {
                    patient_idendifier = (patientid.Length > 1) ? "?identifier=" + Uri.EscapeDataString(patientid) : "";
                }
                var url = api_url_ + "Patient/" + patient_idendifier;
                HttpResponseMessage result = client.GetAsync(url).Result;

                result.EnsureSuccessStatusCode();
                var resultContentString = result.Content.ReadAsStringAsync().Result;
                var model = JsonConvert.DeserializeObject<Data>(resultContentString);

                // These are declared outside the entry loop, so an entry without one of these
                // extensions keeps the value from an earlier entry.
                String FSPCode = "";
                String District = "";
                String PhotoUrl = "";
                String RegistrationDate = "";

                foreach (var ss in model.Entry ?? new List<Entry>())
                {
                    string s = model.Resourcetype;
                    string address = "";
                    // The address is optional here, unlike in Get2. A missing list or element
                    // leaves it empty.
                    try
                    {
                        address = ss.Resource.Address[0].Text;
                    }
                    catch
                    {
                    }
                    
                    string internalurl = "";
                    string internalvalue = "";
                    Boolean internalbool = false;
                    Int32 intcount=0;

                    // Resource.extension must not be null, or foreach throws. intcount keeps step
                    // with the foreach, so each element is read by index.
                    foreach (var data in ss.Resource.extension) {
                        internalurl = ss.Resource.extension[intcount].url;
                        internalvalue= ss.Resource.extension[intcount].valueString;
                        internalbool = ss.Resource.extension[intcount].valueBoolean;
                        Int32 intlength = internalurl.Length;
                        // Each URL is compared exactly, including case, and only valueString is
                        // kept. If the same URL appears twice, the later extension wins.
                        if (internalurl == @"https://hib.gov.np/fhir/FHIE+extension+Profile+FSP")
                        {
                            FSPCode = internalvalue;
                        }

                        if (internalurl == @"https://hib.gov.np/fhir/FHIE+extension+Profile+District")
                        {
                            District = internalvalue;
                        }

                        if (internalurl == @"https://hib.gov.np/fhir/FHIE+extension+Profile+Photo+Url")
                        {
                            PhotoUrl = internalvalue;
                        }
                        

                        if (internalurl == @"https://openimis.atlassian.net/wiki/spaces/OP/pages/960331779/FHIR+extension+registrationDate")
                        {
                            RegistrationDate = internalvalue;
                        }
                        
                        intcount = intcount + 1;
                    }

                    string family = ss.Resource.Name[0].Family;
                    string given = ss.Resource.Name[0].Given[0];
                    
                    string identity = ss.Resource.identifier[1].value;
                    string birthdate = ss.Resource.BirthDate;
                    string Id = ss.Resource.Id;
                    string gender = ss.Resource.Gender;
                    // When photo[0].url is present it replaces the photo URL taken from the
                    // extension. Otherwise the extension value, or an earlier entry's value,
                    // stays.
                    try
                    {
                        PhotoUrl = ss.Resource.photo[0].url;
                    }
                    catch
                    { }
                    
                    string telephone = "";
                    try
                    {
                        telephone = ss.Resource.Telecom[0].Value;
                    }
                    catch
                    { }
                    string email = "";
                    try
                    {
                        email = ss.Resource.Telecom[1].Value;
                    }
                    catch
                    { }
                    p.address = address;
                    p.family = ss.Resource.Name[0].Family;
                    p.given = given;
                    p.ssf_identity = identity;
                    p.birthdate = birthdate;
                    p.id = Id;
                    p.gender = gender;
                    p.telephone = telephone;
                    p.email = email;
                    // Records which service supplied the record, for example "HIB" when HIBGet is
                    // the caller.
                    p.claim_system = claim_system;
                    p.photo = PhotoUrl;
                    p.FSP = FSPCode;
                    p.District = District;
                    p.RegistrationDate = RegistrationDate;
                    // This applies the same count-then-insert rule as Get2, now with the extension
                    // fields and claim_system filled in.
                    dynamic list = (DapperHelper.QueryStoredProcedure<int>("sp_ssf_patientCountById", (new { id = Id }))).FirstOrDefault(); ;
                    if (list == 0)
                    {

                        DapperHelper.ExecuteStoredProcedure("sp_ssf_patientInsert", p);
                    }
                }

                // Returns p whether or not anything was inserted.
                return p;
            }


        }
        /// <summary>
        /// Sends the same request as Get23 but returns the body unparsed and writes nothing to the
        /// database.
        /// </summary>
        public static string Get23Get(string patientid, string claim_system)
        {

            string api_url = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url;
            string api_url_ = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_api_url_ : belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url_;
            string request_header_key = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_key : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_key;
            string request_header_value = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_request_header_value : belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_value;
            string username = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_username : belmedor.api.Belmedor.ConfigSettings.Current.ssf_username;
            string password = claim_system == "HIB" ? belmedor.api.Belmedor.ConfigSettings.Current.hib_password : belmedor.api.Belmedor.ConfigSettings.Current.ssf_password;
            string patientlist = "";
            using (var client = new HttpClient())
            {
                client.BaseAddress = new Uri(api_url);

                byte[] byteArray = Encoding.ASCII.GetBytes(username + ":" + password);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                client.DefaultRequestHeaders.Add(request_header_key, request_header_value);
                string patient_idendifier = "";
                if (patientid != null)
                {
                    patient_idendifier = (patientid.Length > 1) ? "?identifier=" + Uri.EscapeDataString(patientid) : "";
                }
                var url = api_url_ + "Patient/" + patient_idendifier;
                HttpResponseMessage result = client.GetAsync(url).Result;

                result.EnsureSuccessStatusCode();
                var resultContentString = result.Content.ReadAsStringAsync().Result;

                patientlist = resultContentString;
            }
            return patientlist;


        }
        /// <summary>
        /// patientid binds from the query string, as Web API does by default for simple types, even
        /// on this POST route. The action always queries SSF and returns the mapped record, which
        /// has been stored if it was new.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/Patients")]
        public IHttpActionResult Get(string patientid)
        {
            patientList p = new patientList();
            p = Get23(patientid,"SSF");
            return Ok(p);
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/PatientsDetail")]
        public IHttpActionResult PatientsDetail(string patientid)
        {
            // The raw JSON text goes out as a string inside a data property, so clients receive it
            // escaped within another JSON object.
            string p = Get23Get(patientid, "SSF");
            return Ok(new { data = p });
        }

        /// <summary>
        /// This is the HIB counterpart of api/Patients, with the same binding, storage and result.
        /// </summary>
        [System.Web.Http.HttpPost]
        [System.Web.Http.Route("api/PatientsHIB")]
        public IHttpActionResult HIBGet(string patientid)
        {
            patientList p = new patientList();
            p = Get23(patientid, "HIB");
            return Ok(p);
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/PatientsHIBAll")]
        public IHttpActionResult HIBAllGet()
        {
            // Selects members whose policyid is nine characters long and does not yet appear as
            // ssf_identity in ssf_patient. A rerun therefore only processes members that are still
            // missing.
            var rescode = DapperHelper.QuerySqlStatment<memberDt>("select * From member where len(policyid)=9 and policyid not in (select ssf_identity From ssf_patient )   ", null).ToList();

            foreach (var tr in rescode)
            {
                // Each member's failure, whether an HTTP error, a missing field or a database
                // error, is swallowed so the remaining members still run. The response is an empty
                // 200 either way.
                try {
                    Get23(tr.policyid, "HIB");

                }catch { }
            }
            
            return Ok();
        }

        /// <summary>
        /// Receives the select * rows. Only the hospid and policyid columns are mapped.
        /// </summary>
        private class memberDt
        {
            public int hospid { get; set; }

            public string policyid { get; set; }
        }

        [System.Web.Http.HttpGet]
        [System.Web.Http.Route("api/PatientsCheck/{patientid}")]
        public async Task<IHttpActionResult> Get123(string patientid)
        {
            string claim_system = "SSF";
            string api_url = belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url;
            string api_url_ = belmedor.api.Belmedor.ConfigSettings.Current.ssf_api_url_;
            string request_header_key = belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_key;
            string request_header_value = belmedor.api.Belmedor.ConfigSettings.Current.ssf_request_header_value;
            string username = belmedor.api.Belmedor.ConfigSettings.Current.ssf_username;
            string password = belmedor.api.Belmedor.ConfigSettings.Current.ssf_password;
            using (var client = new HttpClient())
            {
                client.BaseAddress = new Uri(api_url);
               
                byte[] byteArray = Encoding.ASCII.GetBytes(username + ":" + password);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                client.DefaultRequestHeaders.Add(request_header_key, request_header_value);
                string patient_idendifier = "";
                if (patientid != null)
                {
                    patient_idendifier = (patientid.Length > 1) ? "?identifier=" + Uri.EscapeDataString(patientid) : "";
                }
                var url = api_url_ + "Patient/" + patient_idendifier;
                var result = await client.GetAsync(url);
                result.EnsureSuccessStatusCode();
                // The body is read by blocking on .Result, even though the request above is
                // awaited.
                var resultContentString = result.Content.ReadAsStringAsync().Result;
                var model = JsonConvert.DeserializeObject<Data>(resultContentString);

                patientList p = new patientList();
                String patientname = "";
                foreach (var ss in model.Entry ?? new List<Entry>())
                {
                    string s = model.Resourcetype;
                    string address = "";
                    try
                    {
                        address = ss.Resource.Address[0].Text;
                    }
                    catch
                    {
                    }
                    // As in Get2, a missing name or given name throws here, before the name is
                    // built.
                    string family = ss.Resource.Name[0].Family;
                    string given = ss.Resource.Name[0].Given[0];
                    try
                    {
                        patientname = given + " " + family;
                    }
                    catch
                    { 
                        patientname="Not Found!!";
                    }
                    // The second identifier is required here as well, even though only the name is
                    // returned.
                    string identity = ss.Resource.identifier[1].value;
                    string birthdate = ss.Resource.BirthDate;
                    string Id = ss.Resource.Id;
                    string gender = ss.Resource.Gender;
                    string photos = "";
                    try
                    {
                        photos = ss.Resource.photo[0].url;
                    }
                    catch
                    { }
                    string telephone = "";
                    try
                    {
                        telephone = ss.Resource.Telecom[0].Value;
                    }
                    catch
                    { }
                    string email = "";
                    try
                    {
                        email = ss.Resource.Telecom[1].Value;
                    }
                    catch
                    { }
                    p.address = address;
                    p.family = ss.Resource.Name[0].Family;
                    p.given = given;
                    p.ssf_identity = identity;
                    p.birthdate = birthdate;
                    p.id = Id;
                    p.gender = gender;
                    p.telephone = telephone;
                    p.email = email;
                    p.claim_system = claim_system;
                    p.photo = photos;
                }

                return Ok(patientname);
            }

        }


        /// <summary>
        /// This is the top of the deserialized response. It holds a resource type and the list of
        /// entries, each wrapping one patient resource.
        /// </summary>
        public class Data
        {


            public string Resourcetype
            {
                get;
                set;
            }

            public List<Entry> Entry
            {
                get;
                set;
            }
        }
        public class Entry
        {

            public string FullUrl
            {
                get;
                set;
            }

            public Resource Resource
            {
                get;
                set;
            }
        }
        /// <summary>
        /// Holds the patient fields the lookups read. A list is null when the JSON omits it. Name
        /// and identifier are indexed without a check, so for them a null list throws.
        /// </summary>
        public class Resource
        {

            public string ResourceType
            {
                get;
                set;
            }

            public List<Address> Address
            {
                get;
                set;
            }

            public string BirthDate
            {
                get;
                set;
            }

            public string Gender
            {
                get;
                set;
            }

            public string Id
            {
                get;
                set;
            }

            /// <summary>
            /// Deserialized with its codings but not read by any lookup here.
            /// </summary>
            public MaritalStatus MaritalStatus
            {
                get;
                set;
            }

            public List<Name2> Name
            {
                get;
                set;
            }

            /// <summary>
            /// Get23 and Get123 read only the url of the first element.
            /// </summary>
            public List<photo> photo
            {
                get;
                set;
            }

            /// <summary>
            /// Only Get23 walks this list. There it must be present, or the foreach throws.
            /// </summary>
            public List<extension> extension
            {
                get;
                set;
            }


        public List<Telecom> Telecom
            {
                get;
                set;
            }
            public List<identifier> identifier
            {
                get;
                set;
            }
        }
        public class Address
        {


            public string Text
            {
                get;
                set;
            }

            public string Type
            {
                get;
                set;
            }

            public string Use
            {
                get;
                set;
            }
        }

        public class MaritalStatus
        {

            public List<Coding> Coding
            {
                get;
                set;
            }
        }
        public class Coding
        {

            public string Code
            {
                get;
                set;
            }

            public string System
            {
                get;
                set;
            }
        }

        /// <summary>
        /// One photo reference. Only url is read.
        /// </summary>
        public class photo
        {

            /// <summary>
            /// This is not nullable, so an absent creation deserializes to DateTime.MinValue.
            /// </summary>
            public DateTime creation { get; set; }

            public string url { get; set; }
        }


        /// <summary>
        /// Only the first Name and its first Given value are used.
        /// </summary>
        public class Name2
        {

            public string Family
            {
                get;
                set;
            }

            public List<string> Given
            {
                get;
                set;
            }

            public string Use
            {
                get;
                set;
            }
        }

        /// <summary>
        /// System and Use are deserialized, but the lookups pick elements by index alone.
        /// </summary>
        public class Telecom
        {

            public string System
            {
                get;
                set;
            }

            public string Use
            {
                get;
                set;
            }

            public string Value
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Only value is read, and only from the element at index 1.
        /// </summary>
        public class identifier
        {


            public string Use
            {
                get;
                set;
            }

            public string value
            {
                get;
                set;
            }
        }

        /// <summary>
        /// Get23 reads url and valueString for its fixed extension URLs.
        /// </summary>
        public class extension
        {
            public string url
            {
                get;
                set;
            }

            /// <summary>
            /// An absent valueBoolean deserializes to false. It is read in Get23 but never used to
            /// choose a value.
            /// </summary>
            public Boolean valueBoolean
            {
                get;
                set;
            }

            public string valueString
            {
                get;
                set;
            }

        }
    }
    
}
