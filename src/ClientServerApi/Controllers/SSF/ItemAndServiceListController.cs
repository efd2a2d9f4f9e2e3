/*
 * Pulls the price list of items and services from the remote claim API and stores each entry
 * through one stored procedure. The GET route runs the import with SSF settings and returns an
 * empty 200 once Get23 finishes without throwing. Get23 chooses URLs, credentials and a custom
 * header by claim system and sends one authenticated GET. It then deserializes the body into Data
 * and walks the items and then the services, copying each into a new object that it hands to
 * DapperHelper. A failed HTTP status throws before the procedure is called even once.
 */
using belmedor.api.Belmedor.Helpers;
using Microsoft.SqlServer.Server;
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
using System.Web.Http;


namespace ClientServerApi.Controllers.SSF
{
    public class ItemAndServiceListController : ApiController
    {
        /// <summary>
        /// The response carries no data, and any exception thrown in Get23 escapes this action, so
        /// a caller learns only whether the import completed.
        /// </summary>
        [Route("api/ItemAndServiceList")]
        [HttpGet]
        public IHttpActionResult Get()
        {
            Get23("SSF");
            return Ok();
        }

        /// <summary>
        /// claim_system selects the config group: exactly "HIB" (case-sensitive) uses the hib_*
        /// settings, and any other value, null included, uses ssf_*. API_BASE_URL becomes the
        /// client's base address, while API_BASE_URL_ is a prefix joined to the endpoint name.
        /// </summary>
        public static void Get23(string claim_system)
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

                // Basic authentication joins user and password with a colon, ASCII-encodes the
                // result and then Base64-encodes it, so any non-ASCII character becomes '?' before
                // encoding.
                var byteArray = Encoding.ASCII.GetBytes(username + ":" + password);
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
                httpClient.DefaultRequestHeaders.Add(REQUEST_HEADER_KEY, REQUEST_HEADER_KEY_VALUE);

                // The prefix and the endpoint name are joined with no separator, so the prefix
                // must end with a slash for ItemAndServiceList to be its own path segment. A
                // relative result is resolved against BaseAddress.
                string requestUri = API_BASE_URL_ + "ItemAndServiceList";

                HttpResponseMessage response = httpClient.GetAsync(requestUri).Result;

                // Throws HttpRequestException on any non-2xx status, so a failed fetch never
                // reaches the inserts.
                response.EnsureSuccessStatusCode();
                var stringResult = response.Content.ReadAsStringAsync().Result;
                Data data_dt = JsonConvert.DeserializeObject<Data>(stringResult);
                // Each entry is copied field by field into a new Item, so the procedure receives
                // exactly these five properties. Inserts run one call per entry, so an exception
                // partway stops the loop after the calls already made.
                foreach (var item_ in data_dt.items)
                {
                    string code = item_.code;
                    string name = item_.name;
                    string price = item_.price;
                    string type = item_.type;
                    string validity_from = item_.validity_from;
                    Item obj = new Item();
                    obj.code = code;
                    obj.name = name;
                    obj.price = price;
                    obj.type = type;
                    obj.validity_from = validity_from;
                    DapperHelper.ExecuteStoredProcedure("sp_ssf_pricelistInsert", obj);
                }

                // Services go to the same procedure as items. The only difference is that
                // validity_from is a DateTime here, so the procedure gets a date value instead of
                // text.
                foreach (var service_ in data_dt.services)
                {
                    string code = service_.code;
                    string name = service_.name;
                    string price = service_.price;
                    string type = service_.type;
                    DateTime validity_from = service_.validity_from;
                    Service obj = new Service();
                    obj.code = code;
                    obj.name = name;
                    obj.price = price;
                    obj.type = type;
                    obj.validity_from = validity_from;
                    DapperHelper.ExecuteStoredProcedure("sp_ssf_pricelistInsert", obj);
                }
            }
        }

        /// <summary>
        /// Shape of the response body; Newtonsoft binds each property to the JSON key of the same
        /// name.
        /// </summary>
        public class Data
        {
            public string resourceType { get; set; }
            public List<Item> items { get; set; }
            public List<Service> services { get; set; }
        }

        public class Item
        {
            public string name { get; set; }
            public string code { get; set; }
            /// <summary>
            /// Price is kept as text and passed to the procedure unparsed.
            /// </summary>
            public string price { get; set; }
            public string validity_from { get; set; }
            public string type { get; set; }
        }

        public class Service
        {
            public string name { get; set; }
            public string code { get; set; }
            public string price { get; set; }
            /// <summary>
            /// A JSON value here that is not a parseable date makes the whole deserialization
            /// throw, whereas Item keeps the same field as raw text.
            /// </summary>
            public DateTime validity_from { get; set; }
            public string type { get; set; }
        }
    }
}
