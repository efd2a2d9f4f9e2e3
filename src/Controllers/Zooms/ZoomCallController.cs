/*
 * Creates a Zoom meeting for a referer, stores its links, and returns stored links to clients. Get
 * reads the referer's Zoom user, API key and secret through sp_refererSelectById and signs a
 * short-lived JWT with zoom_token. It then posts a meeting request to the Zoom API under the
 * ZOOM_API_URL app setting. The returned start and join URLs are saved with refid and userid
 * through sp_zoom_linkInsert, and the start URL is returned. Client reads the saved links back
 * through sp_zoom_linkSelect.
 */
using System;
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

namespace belmedor.api.Belmedor.Controllers.Zooms {
    public class ZoomCallController : ApiController {

        /// <summary>
        /// JSON body for the meeting-creation call. Get fixes the topic, Type 1 and the password.
        /// </summary>
        public class Product {
            public string Topic { get; set; }
            public int Type { get; set; }
            public string Password { get; set; }
        }

        /// <summary>
        /// Receives start_url and join_url from Zoom's reply. refid and userid are set locally so
        /// the same object can serve as the parameter set for sp_zoom_linkInsert.
        /// </summary>
        public class Data {
            public string start_url { get; set; }
            public string join_url { get; set; }
            public int refid { get; set; }
            public int userid { get; set; }

    }

    [HttpGet]
    [Route("api/ZoomCall/")]
    public IHttpActionResult Get(int refid, int userid)
    {
      
      string zoom_user = "";

      var getRefererSelect = DapperHelper.QueryStoredProcedure<Referer>("sp_refererSelectById" ,new { refid_ = refid}).ToList();
      // FirstOrDefault is taken for each field. With no matching referer it yields null and the
      // property access throws before any Zoom call.
      zoom_user = getRefererSelect.FirstOrDefault().zoom_user;
      string zoom_apikey = getRefererSelect.FirstOrDefault().zoom_apikey;
      string zoom_secretkey = getRefererSelect.FirstOrDefault().zoom_secretkey;

      zoom_token zoomToken = new zoom_token ( );
            // The token expires 40 seconds after it is made, enough for the single request that
            // follows.
            var token = zoomToken.TokenCall(zoom_apikey,zoom_secretkey);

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
                // .Result blocks the request thread until Zoom answers. The setting value is
                // joined directly to v2/users/{zoom_user}/meetings, so it needs its own trailing
                // slash.
                var response = client.PostAsync (System.Configuration.ConfigurationManager.AppSettings["ZOOM_API_URL"] + "v2/users/" + zoom_user + "/meetings", dataString).Result;

                Task<string> reply = response.Content.ReadAsStringAsync ();
                var readString = reply.Result;

                // Json.NET fills only the matching properties and ignores the other fields in
                // Zoom's reply.
                var data = JsonConvert.DeserializeObject<Data> (readString);
                d = data;
                d.refid = refid;
                d.userid = userid;
                // A reply without start_url leaves it null, and Length then throws. Only a
                // non-empty start URL is stored.
                if (data.start_url.Length > 0)
                {
                    DapperHelper.ExecuteStoredProcedure("sp_zoom_linkInsert", d);
                }
            }

        // Only the host start URL is returned. The join URL is kept in the database for Client to
        // read.
        return Ok(d.start_url);
    }

    [HttpGet]
    [Route("api/ZoomCall/client/")]
    public IHttpActionResult Client(int userid, int refid)
    {
      // Returns the string rows sp_zoom_linkSelect yields for this user and referer.
      var result = DapperHelper.QueryStoredProcedure<string>("sp_zoom_linkSelect" ,new { user_id = userid , refid_ = refid});
      return Ok(result);

    }
    }
}
