/*
 * Fetches a patient's booking history from a remote claim service and stores it in the database
 * through stored procedures. The configured claim system decides which of two settings groups
 * supplies the endpoint, credentials and extra header. The controller sends a JSON envelope tagged
 * with an action name and the patient id, then reads the reply into the nested Root/Response/Datum
 * types. Each returned row is copied into Datum_dt, stamped with the caller's user id and the
 * current time, and inserted one at a time, after an earlier call to the delete procedure for the
 * same patient and user.
 */
using ClientServerApi.Models;
using belmedor.api.Belmedor;
using belmedor.api.Belmedor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Http;
using System.Data;
using System.Web;
namespace ClientServerApi.Controllers.SSF
{
    public class bookingHistoryController : ApiController
    {
        /// <summary>
        /// Although the method is named Get, it answers POST api/bookingHistory; Web API binds the
        /// simple-typed patientid and userid from the query string by default.
        /// </summary>
        [HttpPost]
        [Route("api/bookingHistory")]
        public IHttpActionResult Get(String patientid, Int32 userid)
        {
            var claim_system = ConfigSettings.Current.claim_system;
            // Only the exact string "HIB" selects the hib_ settings; any other value, including
            // null, falls through to the ssf_ settings, and the same test repeats for each value
            // below.
            var ssf_api_url = claim_system == "HIB" ? ConfigSettings.Current.hib_api_url : ConfigSettings.Current.ssf_api_url;
            var ssf_api_url_ = claim_system == "HIB" ? ConfigSettings.Current.hib_api_url_ : ConfigSettings.Current.ssf_api_url_;
            var ssf_request_header_key = claim_system == "HIB" ? ConfigSettings.Current.hib_request_header_key : ConfigSettings.Current.ssf_request_header_key;
            var ssf_request_header_value = claim_system == "HIB" ? ConfigSettings.Current.hib_request_header_value : ConfigSettings.Current.ssf_request_header_value;
            var ssf_username = claim_system == "HIB" ? ConfigSettings.Current.hib_username : ConfigSettings.Current.ssf_username;
            var ssf_password = claim_system == "HIB" ? ConfigSettings.Current.hib_password : ConfigSettings.Current.ssf_password;
            var Practitioner = claim_system == "HIB" ? ConfigSettings.Current.hib_Practitioner : ConfigSettings.Current.ssf_Practitioner;
            var HealthcareService = claim_system == "HIB" ? ConfigSettings.Current.hib_HealthcareService : ConfigSettings.Current.ssf_HealthcareService;
            var PractitionerRole = claim_system == "HIB" ? ConfigSettings.Current.hib_PractitionerRole : ConfigSettings.Current.ssf_PractitionerRole;
            using (var client = new HttpClient())
            {
                var defaultProtocol = ServicePointManager.SecurityProtocol;
                client.BaseAddress = new Uri(ssf_api_url);

                // HTTP Basic authentication: "username:password" is ASCII-encoded and
                // Base64-encoded into the Authorization header sent with every request from this
                // client.
                var byteArray = Encoding.ASCII.GetBytes(ssf_username + ":" + ssf_password);
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                client.DefaultRequestHeaders.Add(ssf_request_header_key, ssf_request_header_value);

                // The request body serializes as
                // {"resourceType":"resourceType","payload":{"cmd_action":"action.bookingHistory","chfid":<patientid>}}.
                var SSF_Response = new bookingHistory_dt();
                var payload = new payload_dt();
                payload.cmd_action = "action.bookingHistory";
                payload.chfid = patientid;
                SSF_Response.resourceType = "resourceType";
                SSF_Response.payload = payload;

                // send the request
                var content = JsonConvert.SerializeObject(SSF_Response);

                StringContent httpContent = new StringContent(content, Encoding.UTF8, "application/json");
                // The request goes to ssf_api_url_ with "Request" appended, and .Result blocks the
                // thread until the reply arrives. This call sits outside the try below, so only
                // failures from status checking onward become InternalServerError.
                HttpResponseMessage response = client.PostAsync(ssf_api_url_ + "Request", httpContent).Result;
                var contentWorkHorse = response.Content.ReadAsStringAsync().Result;
                try
                {
                    // A non-2xx status throws here, and the catch below turns it into a 500
                    // response.
                    response.EnsureSuccessStatusCode();
                    var data = response.Content.ReadAsStringAsync().Result;
                    var data_set = JsonConvert.DeserializeObject<Root>(data);
                    // A body missing any level of response.data is rejected before anything is
                    // deleted, so earlier stored rows stay untouched.
                    if (data_set == null || data_set.response == null || data_set.response.data == null)
                    {
                        return InternalServerError();
                    }
                    // Runs only once the reply has been parsed and checked. With an empty but
                    // non-null data list, the delete still runs and nothing is inserted.
                    DapperHelper.ExecuteStoredProcedure("sp_temp_BookingHistoryDelete", new
                    {
                        patientid = patientid,
                        userid = userid
                    });
                    // Makes one stored-procedure call per returned row, in the order the service
                    // sent them.
                    foreach (var item in data_set.response.data)
                    {
                        var opd_itme = new Datum_dt();
                        opd_itme.scheme = item.scheme;
                        opd_itme.chfid = item.chfid;
                        opd_itme.subProduct = item.subProduct;
                        opd_itme.booked = item.booked;
                        opd_itme.booked_by = item.booked_by;
                        opd_itme.date = item.date;
                        opd_itme.clientClaimId = item.clientClaimId;
                        opd_itme.clientInvoiceNumber = item.clientInvoiceNumber;
                        opd_itme.userid = userid;
                        // Uses the server's local clock, not the service's date, so every row from
                        // one call shares nearly the same timestamp.
                        opd_itme.ddate = System.DateTime.Now;
                        DapperHelper.ExecuteStoredProcedure("sp_temp_BookingHistoryInsert", opd_itme);
                    }
                }
                catch
                {
                    return InternalServerError();
                }
            }
            return Ok();

        }
        /// <summary>
        /// The outbound request envelope; its property names become the JSON field names the
        /// service receives.
        /// </summary>
        public class bookingHistory_dt
        {
            public string resourceType { get; set; }
            public payload_dt payload { get; set; }
        }
        public class payload_dt
        {
            public string cmd_action { get; set; }
            public string chfid { get; set; }
        }
        /// <summary>
        /// One booking row as the service returns it; date must parse as a DateTime or
        /// deserialization throws and the request ends with a 500.
        /// </summary>
        public class Datum
        {
            public string scheme { get; set; }
            public string chfid { get; set; }
            public string subProduct { get; set; }
            public string booked { get; set; }
            public string booked_by { get; set; }
            public DateTime date { get; set; }
            public string clientClaimId { get; set; }
            public string clientInvoiceNumber { get; set; }
        }

        public class Response
        {
            public List<Datum> data { get; set; }
        }

        /// <summary>
        /// The top-level reply shape. success and msg are deserialized, but only response.data
        /// decides whether the call succeeds.
        /// </summary>
        public class Root
        {
            public string resourceType { get; set; }
            public Response response { get; set; }
            public int success { get; set; }
            public string msg { get; set; }
        }
        /// <summary>
        /// A Datum plus userid and ddate, passed as the parameter object to
        /// sp_temp_BookingHistoryInsert, so its property names must match that procedure's
        /// parameters.
        /// </summary>
        public class Datum_dt
        {
            public string scheme { get; set; }
            public string chfid { get; set; }
            public string subProduct { get; set; }
            public string booked { get; set; }
            public string booked_by { get; set; }
            public DateTime date { get; set; }
            public string clientClaimId { get; set; }
            public string clientInvoiceNumber { get; set; }
            public int userid { get; set; }
            public DateTime ddate { get; set; }
        }
    }
}
