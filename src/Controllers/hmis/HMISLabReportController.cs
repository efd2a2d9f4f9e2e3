/*
 * Collects a month's lab counts from sp_HMISReportLabDetailNew and posts them to the HMIS
 * dataValueSets endpoint in a single request. Each row's uid picks a column in row 0 of
 * HMISDataList's two lookup tables, which gives the data element and category option combo for
 * that row's cnt. Rows whose lookup throws are dropped. A failed post returns the remote status
 * and body; otherwise the result is an empty 200 OK.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.hmis
{
    /// <summary>
    /// Builds the lab data value set for a month and posts it to the HMIS dataValueSets endpoint.
    /// </summary>
    public class HMISLabReportController : ApiController
    {
        [HttpGet]
        [Route("api/HMISLabReport")]
        public IHttpActionResult Get(String monthname)
        {
            string orgunit = ConfigValues.ConfigValue("HMIS_ORG_CODE");
            string username = ConfigValues.ConfigValue("HMIS_USERNAME");
            string password = ConfigValues.ConfigValue("HMIS_PASSWORD");

            HMISDataList.HmisResult();

            // The month name goes straight to the procedure as monthname, with no date range
            // resolved first.
            var Res = DapperHelper.QueryStoredProcedure<hmislab_dt>("sp_HMISReportLabDetailNew", new { monthname }).ToList();

            List<DHIS2GetUIdValuesController.DHIS2_DataValue> dv = new List<DHIS2GetUIdValuesController.DHIS2_DataValue>();
            // One root carries every row, so the whole month goes out as one post; dataValues
            // refers to dv, which the loop fills after this initializer. An empty result still
            // posts a root with no values.
            DHIS2GetUIdValuesController.DHIS2_Root root = new DHIS2GetUIdValuesController.DHIS2_Root()
            {
                dataSet = "jZ0ClbXLtgz",
                completeDate = DateTime.Now.ToString("yyyy-MM-dd"),
                period = monthname.Replace("/", ""),
                orgUnit = orgunit,
                dataValues = dv
            };

            foreach (hmislab_dt d in Res)
            {
                int id = d.uid;
                // Any exception inside this block, such as a uid outside the array bounds, skips
                // that row silently and the loop moves on to the next.
                try
                {
                    string de = HMISDataList.dataelement_uid[0, id];
                    string coc = HMISDataList.categoryoptioncombo_uid[0, id];
                    string dd = d.cnt.ToString();

                dv.Add(new DHIS2GetUIdValuesController.DHIS2_DataValue()
                {
                    dataElement = HMISDataList.dataelement_uid[0,id], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0,id], value = d.cnt.ToString()
                });
            }
                catch (Exception)
            {

            }
        }

            // The JSON is posted with the credentials read above; a rejected post ends the request
            // with the remote status and body.
            String DataToPost = Newtonsoft.Json.JsonConvert.SerializeObject(root);
            using (HttpClient client = new HttpClient())
            {
                client.BaseAddress = new Uri(System.Configuration.ConfigurationManager.AppSettings["hmis_api_url"] + "dataValueSets");
                byte[] cred = System.Text.Encoding.ASCII.GetBytes(username + ":" + password);
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(cred));
                var response = client.PostAsync(@"", new StringContent(DataToPost, System.Text.Encoding.UTF8, "application/json")).Result;
                if (!response.IsSuccessStatusCode)
                    return Content(response.StatusCode, response.Content.ReadAsStringAsync().Result);
            }

                return Ok();
        }

        /// <summary>
        /// Dapper fills one instance per procedure row by column name; Get reads only uid and cnt.
        /// </summary>
        public class hmislab_dt
        {
            public String dataelement_uid { get; set; }
            public String categoryoptioncombo_uid { get; set; }
            public int uid { get; set; }
            public int cnt { get; set; }
            public int cnt_ve { get; set; }


        }
    }
}
