/*
 * Fetches cap-validation data for one insuree ID from the HIB claim API and stores it in the
 * database for the calling user. The action sends an authenticated GET and deserializes the JSON
 * into Root and its Entry items. It then runs the delete procedure for the user, copies each Entry
 * into a data_dt with userid and chfid added, and runs the insert procedure once per entry. The
 * steps run in that order: request, delete, inserts. An exception caught from the request, the
 * delete or an insert returns a 500 and stops the work at that point.
 */
using belmedor.api.Belmedor;
using Newtonsoft.Json;
using System.Web.Http;
using System.Collections.Generic;
using belmedor.api.Belmedor.Helpers;
using System;
using System.Net.Http;
using System.Net;
using System.Text;
using System.Net.Http.Headers;
using Dapper;


namespace ClientServerApi.Controllers.HIB
{

    public class CapValidationController : ApiController
    {
        /// <summary>
        /// Matches each element of the response's entries array. The nullable CapQtyPeriod and
        /// QtyRemain accept JSON nulls, while CapQrstPeriod and QtyUsed stay 0 when the property is
        /// missing.
        /// </summary>
        public class Entry
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public int? CapQtyPeriod { get; set; }
            public int CapQrstPeriod { get; set; }
            public string itemserv { get; set; }
            public double QtyUsed { get; set; }
            public double? QtyRemain { get; set; }
        }

        /// <summary>
        /// Parameter object for the insert procedure. Dapper maps its properties to parameters by
        /// name, so it repeats Entry's fields and adds userid and chfid.
        /// </summary>
        public class data_dt
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public int? CapQtyPeriod { get; set; }
            public int CapQrstPeriod { get; set; }
            public string itemserv { get; set; }
            public double QtyUsed { get; set; }
            public double? QtyRemain { get; set; }
            public int userid { get; set; }
            public string chfid { get; set; }
        }
        /// <summary>
        /// Response envelope; only entries is read below.
        /// </summary>
        public class Root
        {
            public string resourceType { get; set; }
            public string type { get; set; }
            public List<Entry> entries { get; set; }
        }

        /// <summary>
        /// Both arguments bind from the query string, e.g. POST
        /// api/CapValidation?chfid=X&amp;userid=5.
        /// </summary>
        [HttpPost]
        [Route("api/CapValidation")]
        public IHttpActionResult Get(string chfid, int userid)
        {
                // claimsystems is fixed to HIB, so every ternary below picks the hib_ settings.
                string claimsystems = "HIB";
                string apiUrl = claimsystems == "HIB" ? ConfigSettings.Current.hib_api_url : ConfigSettings.Current.ssf_api_url;
            string urlAddress = claimsystems == "HIB" ? ConfigSettings.Current.hib_api_url_ : ConfigSettings.Current.ssf_api_url_;
            string headerkey = claimsystems == "HIB" ? ConfigSettings.Current.hib_request_header_key : ConfigSettings.Current.ssf_request_header_key;
            string headervalue = claimsystems == "HIB" ? ConfigSettings.Current.hib_request_header_value : ConfigSettings.Current.ssf_request_header_value;
            string username = claimsystems == "HIB" ? ConfigSettings.Current.hib_username : ConfigSettings.Current.ssf_username;
            string password = claimsystems == "HIB" ? ConfigSettings.Current.hib_password : ConfigSettings.Current.ssf_password;
            using (var client = new HttpClient())
                {
                    var securityProtocolType = ServicePointManager.SecurityProtocol;
                    client.BaseAddress = new Uri(apiUrl);
                    var credentials = Encoding.ASCII.GetBytes(username + ":" + password);
                    // Basic auth sends username:password as ASCII, Base64-encoded, and the
                    // configured extra header goes with every request from this client.
                    client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(credentials));
                    client.DefaultRequestHeaders.Add(headerkey, headervalue);
                    string data_get = JsonConvert.SerializeObject("");
                    var buffer = new StringContent(data_get, Encoding.UTF8, "application/json");
                    var chfIds = chfid;
                    // A null chfid becomes an empty CHFID value. EscapeDataString percent-encodes
                    // characters such as spaces or &, so the ID cannot split the query.
                    var url = urlAddress + "cap-validation?CHFID=" + Uri.EscapeDataString(chfIds ?? "");
                var data_post = new System.Collections.Generic.List<data_dt>();
                HttpResponseMessage response;
                try
                {
                    // .Result blocks until the GET finishes. Network failures arrive wrapped in an
                    // AggregateException and become a 500.
                    response = client.GetAsync(url).Result;
                }
                catch (Exception e)
                {
                    return InternalServerError(e);
                }
                
                // A non-2xx status throws HttpRequestException here, outside any try, so it leaves
                // the action before any database step runs.
                response.EnsureSuccessStatusCode();
                var responseString = response.Content.ReadAsStringAsync().Result;
                    // A JSON null for CapQrstPeriod or QtyUsed makes this throw, also outside a
                    // try.
                    var data_dt = JsonConvert.DeserializeObject<Root>(responseString);
                    try
                    {
                       // The delete runs before any insert and only after a successful, parsed
                       // response, so a failed fetch leaves the user's earlier rows untouched.
                       DapperHelper.ExecuteStoredProcedure("sp_capvalidataionCheckDelete", new { userid = userid });
                    }
                    catch(Exception e)
                    {
                        return InternalServerError(e);
                    
                    }
                    // This outer try catches what the inner ones do not, such as a null data_dt or
                    // entries, and swallows it, so the action then returns Ok with nothing
                    // inserted.
                    try
                    { 
                        foreach (var entry in data_dt.entries)
                        {
                            var datapost = new data_dt();
                            datapost.Code = entry.Code;
                            datapost.Name = entry.Name;
                            datapost.CapQtyPeriod = entry.CapQtyPeriod;
                            datapost.CapQrstPeriod = entry.CapQrstPeriod;
                            datapost.itemserv = entry.itemserv;
                            datapost.QtyUsed = entry.QtyUsed;
                            datapost.QtyRemain = entry.QtyRemain;
                            datapost.userid = userid;
                            datapost.chfid = chfid;
                            try
                            {
                                // Each insert is separate: if one fails, the entries already
                                // inserted stay and the rest are skipped.
                                DapperHelper.ExecuteStoredProcedure("sp_capvalidataionCheckInsert", datapost);
                            }
                            catch (Exception e)
                            {
                                return InternalServerError(e);
                           
                            }
                        }
                    }
                    catch (Exception e)
                    {
                    
                    }

                }
            // Ok carries no body; the stored rows are the result.
            return Ok();
        }
    }
}
