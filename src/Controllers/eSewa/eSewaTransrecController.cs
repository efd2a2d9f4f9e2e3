/*
 * Confirms eSewa payments by posting the amount, merchant code, product id and reference id to the
 * eSewa transrec endpoint. The XML reply is reduced to its text, and a Success reply marks the
 * payment in the database. Get routes a confirmed payment by PROGRAM to the appointment procedure
 * or the shopping-order procedure, while FonePay always updates the appointment request. Both
 * actions return { status } holding the trimmed reply text, or an empty string when the HTTP call
 * did not succeed.
 */
using System;
using System.Web;
using System.Web.Http;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml;
using Newtonsoft.Json;
using belmedor.api.Belmedor.Models.eSewa;
using belmedor.api.Belmedor.Helpers;
using Dapper;

namespace belmedor.api.Belmedor.Controllers.eSewa
{
    public class eSewaTransrecController : ApiController
    {
        /// <summary>
        /// Carries the reply text from the HTTP step to the Success check. It starts empty for each
        /// request, since Web API builds a new controller instance per request, so a failed call
        /// leaves it empty.
        /// </summary>
        public string s="";

        /// <summary>
        /// Body of every response from this controller; it holds only the status text.
        /// </summary>
        public class response
        {
            public string status { get; set; }
        }

        [HttpGet]
        [Route("api/eSewaTransrec")]
        public IHttpActionResult Get(string amt,string scd, string pid, string rid,string PROGRAM)
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));
                
                // ESEWA_EPAY_URL needs a trailing slash, because epay/transrec is appended
                // directly. amt, scd, pid and rid go into the query string unchanged.
                client.BaseAddress = new Uri(ConfigSettings.Current.ESEWA_EPAY_URL+ "epay/transrec?amt=" + amt
                    + "&scd=" + scd + "&pid=" + pid + "&rid=" + rid);
                // Posts an empty string as the JSON body; the values being checked travel in the
                // query string, and .Result blocks until the reply arrives.
                var result = client.PostAsJsonAsync(ConfigSettings.Current.ESEWA_EPAY_URL + "epay/transrec?amt="+ amt 
                    + "&scd=" + scd + "&pid=" + pid + "&rid=" + rid, "").Result;
                // On a non-success status the body is not read, so s stays empty and nothing is
                // recorded.
                if (result.IsSuccessStatusCode)
                {
                    var r = result.Content.ReadAsStringAsync();
                    var doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(r.Result);
                     // InnerText concatenates every text node in the reply and Trim strips the
                     // surrounding whitespace. Only a reply whose whole text is exactly Success
                     // passes the check below.
                     s = doc.InnerText.Trim();
                    
                }

                // The comparison is case-sensitive. Any other text is returned as the status
                // without touching the database.
                if (s == "Success")
                {
                    // TELEPRO and SHOPPING are tested separately, so an unknown PROGRAM records
                    // nothing.
                    if (PROGRAM == "TELEPRO")
                    {
                        var all = false;
                        // all is true only when the DOCTOR_CONFIRM setting is exactly YES.
                        if (ConfigSettings.Current.DOCTOR_CONFIRM == "YES")
                        {
                            all = true;
                        }
                        else
                        {
                            all = false;
                        }
                        // rid is sent as token_number and pid as tranId.
                        DapperHelper.ExecuteStoredProcedure(
                               "sp_online_appointment_requestUpdate",
                               new
                               {
                                   token_number = rid,
                                   tranId = pid,
                                   succeeded = true,
                                   all = all
                               });

                    }

                    if (PROGRAM == "SHOPPING")
                    {
                        // Records the shopping payment with the same rid and pid, without the all
                        // flag.
                        DapperHelper.ExecuteStoredProcedure(
                        "sp_onlineShoppingOrder_payment",
                            new
                            {
                                token_number = rid,
                                tranId = pid,
                                succeeded = true
                            });

                    }
    }

                // The status comes back with 200 whether or not the payment was confirmed, so a
                // caller has to check it for Success.
                return Ok(new response
                {
                    status = s
                });
            }
        }
        /// <summary>
        /// Runs the same transrec check against the eSewa URL as Get but takes no PROGRAM. A
        /// Success reply always updates the appointment request.
        /// </summary>
        [HttpGet]
        [Route("api/FonePayTransrec")]
        public IHttpActionResult FonePay(string amt, string scd, string pid, string rid)
        {
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));

                client.BaseAddress = new Uri(ConfigSettings.Current.ESEWA_EPAY_URL + "epay/transrec?amt=" + amt
                    + "&scd=" + scd + "&pid=" + pid + "&rid=" + rid);
                var result = client.PostAsJsonAsync(ConfigSettings.Current.ESEWA_EPAY_URL + "epay/transrec?amt=" + amt
                    + "&scd=" + scd + "&pid=" + pid + "&rid=" + rid, "").Result;
                if (result.IsSuccessStatusCode)
                {
                    var r = result.Content.ReadAsStringAsync();
                    var doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.LoadXml(r.Result);
                    s = doc.InnerText.Trim();

                }

                if (s == "Success")
                {
                        // Unlike the TELEPRO branch of Get, this call sends no all value to
                        // sp_online_appointment_requestUpdate.
                        DapperHelper.ExecuteStoredProcedure(
                               "sp_online_appointment_requestUpdate",
                               new
                               {
                                   token_number = rid,
                                   tranId = pid,
                                   succeeded = true
                               });

                   
                }

                // Returns the trimmed reply text, or an empty string when the HTTP call failed.
                return Ok(new response
                {
                    status = s
                });
            }
        }
        }
}
