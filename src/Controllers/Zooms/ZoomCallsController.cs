/*
 * Holds zoom_token, which builds the HS256 JWT that both Zoom controllers send as a bearer token,
 * and a second meeting-creating controller. ZoomCallsController.Get follows the same flow as
 * api/ZoomCall, except the Zoom user, key and secret are fixed values assigned to instance fields
 * instead of being read from the referer row. After that, the token, meeting request, storage
 * through sp_zoom_linkInsert and returned start URL follow the same path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using System.Text;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.opd;
using JWT;

namespace belmedor.api.Belmedor.Controllers.Zooms {
    public class ZoomCallsController : ApiController {
        public string s = "";
        public class Product {
            public string Topic { get; set; }
            public int Type { get; set; }
            public string Password { get; set; }
        }

        /// <summary>
        /// Receives start_url and join_url from Zoom; refid and userid are added so the object can
        /// be passed straight to sp_zoom_linkInsert.
        /// </summary>
        public class Data {
            public string start_url { get; set; }
            public string join_url { get; set; }
            public int refid { get; set; }
            public int userid { get; set; }

        }

            /// <summary>
            /// Instance fields filled by Get. Web API creates a controller per request, so they
            /// carry nothing between requests.
            /// </summary>
            public string zoom_user = "";
            public string zoom_apikey = "";
            public string zoom_secretkey = "";
            public string token = "";
           
        [HttpGet]
        [Route("api/ZoomCalls/")]
        public IHttpActionResult Get(int refid, int userid) {
            var getRefererSelect = DapperHelper.QueryStoredProcedure<Referer>("sp_refererSelectById" ,new { refid_ = refid}).ToList();
            getRefererSelect.FirstOrDefault();
                
            this.zoom_user = "zoom.user@clinic.example";
            this.zoom_apikey = "ZOOM_API_KEY";
            this.zoom_secretkey = "ZOOM_API_SECRET";

            zoom_token zoomToken = new zoom_token ( );
            // The token comes from the fixed key pair above and stays valid for 40 seconds.
            this.token = zoomToken.TokenCall(zoom_apikey,zoom_secretkey);

            Product p = new Product {
                Topic = "Meeting",
                Type = 1,
                Password = "MEETING_PASSWORD"
            };

            Data d = new Data (){
            };

            using (var client = new HttpClient ()) {
                client.DefaultRequestHeaders.Add ("Authorization", "Bearer " + token);
                var output = JsonConvert.SerializeObject (p);
                var dataString = new StringContent (output, Encoding.UTF8, "application/json");
                client.DefaultRequestHeaders.Accept.Clear ();
                client.DefaultRequestHeaders.Accept.Add (new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue ("application/json"));
                // Blocks on .Result until Zoom replies. The URL is the ZOOM_API_URL setting
                // followed directly by v2/users/{zoom_user}/meetings.
                var response = client.PostAsync (System.Configuration.ConfigurationManager.AppSettings["ZOOM_API_URL"] + "v2/users/" + zoom_user + "/meetings", dataString).Result;

                Task<string> reply = response.Content.ReadAsStringAsync ();
                var readString = reply.Result;

                var data = JsonConvert.DeserializeObject<Data> (readString);
                d = data;
                d.refid = refid;
                d.userid = userid;
                // A reply with no start_url leaves it null, and Length then throws. Otherwise only
                // a non-empty start URL is saved.
                if (data.start_url.Length > 0)
                {
                    DapperHelper.ExecuteStoredProcedure("sp_zoom_linkInsert", d);
                }
            }

            return Ok(d.start_url);
        }

    }
    /// <summary>
    /// Makes the bearer token for Zoom API calls: a JWT whose issuer is the API key, signed with
    /// the API secret.
    /// </summary>
    public class zoom_token
    {
        public string TokenCall(string zoom_apikey, string zoom_secretkey)
        {
            string apiKey = zoom_apikey;
            string apiSecret = zoom_secretkey;
            // The expiry is 40 seconds from now, so each token covers only the call made right
            // after it.
            DateTime expirationTime = DateTime.Now.AddSeconds(40);
            DateTime Date19701 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // exp is seconds since the Unix epoch in UTC, as JWT requires. For example, a UTC
            // expiry one day and 40 seconds after the epoch gives 86440.
            double exp = (expirationTime.ToUniversalTime() - Date19701).TotalSeconds;

    // The payload holds only iss, set to the API key, and exp. The secret is never placed in the
    // token and is used only for signing.
    var payload = new Dictionary<string, object> {
                { "iss", apiKey },
                { "exp", exp }
            };

            var algorithm = new JWT.Algorithms.HMACSHA256Algorithm();
            var serializer = new JWT.Serializers.JsonNetSerializer();
            var encoder = new JWT.JwtBase64UrlEncoder();
            var encodersignature = new JWT.JwtEncoder(algorithm, serializer, encoder);
            // Signs header and payload with HMAC-SHA256 under apiSecret. The result is the compact
            // header.payload.signature string.
            var token = encodersignature.Encode(payload, apiSecret);
            return token;
        }
    }
}
