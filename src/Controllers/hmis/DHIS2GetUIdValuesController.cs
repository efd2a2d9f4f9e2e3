/*
 * Fills the HMIS detail table through sp_HmisReportApiDetailInsert in two ways. The GET walks a
 * fixed index range, reading four named values per index from dhis2Values and inserting one row
 * each time. dataSets calls the configured DHIS2 web API with Basic authentication, deserializes
 * the dataSets list and inserts one numbered row per data set. The two methods send different
 * parameter sets to the same procedure.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http;
using System.Web.Http.Description;

namespace belmedor.api.Belmedor.Controllers.hmis
{
    public class DHIS2GetUIdValuesController : ApiController
    {
        [HttpGet]
        [Route("api/DHIS2GetUIdValues")]
        public IHttpActionResult Get(string uname,int uid)
        {
            // Only the first call uses the caller's uname and uid. Its result is what the endpoint
            // returns; the loop below does not change it.
            dhis2Values dhis2 = new dhis2Values();

            string returnVal = dhis2.dhis2ValuesGet(uname, uid);

            // The bound is inclusive, so the loop runs 4673 times. Each pass makes four lookups
            // and one procedure call, so the request takes as long as all those calls in sequence.
            for (int i = 0; i <= 4672; i++)
            {
                dhis2_dt model = new dhis2_dt();
                model.sn = i;
                model.datasetname = dhis2.dhis2ValuesGet("datasetname", i);
                model.dataelement_name = dhis2.dhis2ValuesGet("dataelement_name", i);
                model.category_name = dhis2.dhis2ValuesGet("category_name", i);
                model.categoryoptioncombo_name = dhis2.dhis2ValuesGet("categoryoptioncombo_name", i);

                DapperHelper.ExecuteStoredProcedure(
                "sp_HmisReportApiDetailInsert", model);
            }
            return Ok(returnVal);
        }
        [HttpGet]
        [Route("api/dataSets")]
        public IHttpActionResult dataSets(string page="")
        {

            //HMIS Live
            string UserName = "YOUR_HMIS_USERNAME";
            string Password = "YOUR_HMIS_PASSWORD";

            // The hmis_api_url setting must end with a separator, because "dataSets" is appended
            // directly and page is appended after that.
            string url = System.Configuration.ConfigurationManager.AppSettings["hmis_api_url"] + "dataSets";
            using (var client = new HttpClient())
            {
               
                var securityProtocolType = System.Net.ServicePointManager.SecurityProtocol;

                client.BaseAddress = new Uri(url);

                // Basic authentication sends "user:password" as ASCII, Base64-encoded, in the
                // Authorization header of every request from this client.
                byte[] byteArray = Encoding.ASCII.GetBytes(UserName + ":" + Password);

                client.DefaultRequestHeaders.Authorization =
                    new AuthenticationHeaderValue(
                        "Basic", Convert.ToBase64String(byteArray));

                // The full absolute URL is passed, so BaseAddress plays no part in resolving it.
                // page is appended unescaped; for example, "?paging=false" gives
                // ".../dataSets?paging=false".
                var response = client.GetAsync(url + page).Result;

                var str = response.Content.ReadAsStringAsync().Result;
                try
                {
                    // EnsureSuccessStatusCode throws on any non-2xx status. That exception, a JSON
                    // parse error, a null dataSets list or a failed insert all land in the empty
                    // catch, so the endpoint still answers 200 and rows inserted before the
                    // failure stay.
                    response.EnsureSuccessStatusCode();
                    string responseBody = response.Content.ReadAsStringAsync().Result;
                    DataSet_Root json = JsonConvert.DeserializeObject<DataSet_Root>(responseBody);
                    // Rows are numbered from 1 in the order the API lists the data sets.
                    int i = 1;
                    foreach (var envt in json.dataSets)
                    {
                        string id = envt.id;
                        string displayName = envt.displayName;

                        DapperHelper.ExecuteStoredProcedure(
                        "sp_HmisReportApiDetailInsert", 
                               new {sn=i,id=id,displayName=displayName}
                            );

                        i++;
                    }
                }
                catch
                {
                   
                }
            }
            return Ok();
        }
        /// <summary>
        /// Parameter object for the per-index insert in Get; sn is the loop index, starting at 0.
        /// </summary>
        public class dhis2_dt
        {
            public int sn { get; set; }
            public string datasetname { get; set; }
            public string dataelement_name { get; set; }
            public string category_name { get; set; }
            public string categoryoptioncombo_name { get; set; }
        }
        public class DataSet_dt
        {
            public string id { get; set; }
            public string displayName { get; set; }
        }

        public class DataSet_Pager
        {
            public int page { get; set; }

            public int pageCount { get; set; }

            public int total { get; set; }

            public int pageSize { get; set; }

            public string prevPage { get; set; }
        }

        /// <summary>
        /// Deserialization target for the dataSets response. Newtonsoft matches JSON property names
        /// to these names without regard to case, so pager and dataSets fill from the top-level
        /// keys.
        /// </summary>
        public class DataSet_Root
        {

            public DataSet_Pager pager { get; set; }

            public List<DataSet_dt> dataSets { get; set; }
        }

        ////POSTING DATA
        public class DHIS2_DataValue
        {
            public string dataElement { get; set; }
            public string categoryOptionCombo { get; set; }
            public string value { get; set; }
        }
        /// <summary>
        /// Data-value payload shape: the target data set, period and organisation unit, plus one
        /// entry per data element and category option combo with its value as text.
        /// </summary>
        public class DHIS2_Root
        {
            public string dataSet { get; set; }
            public string completeDate { get; set; }
            public string period { get; set; }
            public string orgUnit { get; set; }
            public List<DHIS2_DataValue> dataValues { get; set; }
        }

        /// <summary>
        /// Same payload shape with an attributeOptionCombo at the top level and an optional comment
        /// on each value.
        /// </summary>
        public class DHIS2_ICD_Root
        {
            public string dataSet { get; set; }
            public string completeDate { get; set; }
            public string period { get; set; }
            public string orgUnit { get; set; }
            public string attributeOptionCombo { get; set; }
            public List<DHIS2_ICD_DataValue> dataValues { get; set; }
        }
        public class DHIS2_ICD_DataValue
        {
            public string dataElement { get; set; }
            public string categoryOptionCombo { get; set; }
            public string value { get; set; }

            public string comment { get; set; }

        }
    }
}
