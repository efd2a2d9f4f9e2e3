/*
 * Turns a month's inpatient morbidity rows into data value sets and posts them to the configured
 * HMIS dataValueSets endpoint, one request per row. Get first resolves the month name to a start
 * and end date with sp_Month2Date, then queries sp_HMISIPDMorbidity for that range. Each returned
 * row becomes its own root object, whose attributeOptionCombo is the row's hmis_id. Its 24 data
 * values pair the row's female and male age-band counts with fixed positions in the HMISDataList
 * tables. Posting stops at the first non-success response, which is handed back to the caller; if
 * every post succeeds, or there are no rows, the result is an empty 200 OK.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web.Http;
using System.Configuration;

namespace belmedor.api.Belmedor.Controllers.hmis
{
    public class HMISIpdMorbidityController : ApiController
    {
        /// <summary>
        /// monthname is a simple string, so Web API binds it from the query string. The same text
        /// feeds both sp_Month2Date and the period field.
        /// </summary>
        [HttpGet]
        [Route("api/HMISIpdMorbidity")]
        public IHttpActionResult Get(String monthname)
        {
            // Settings are read once per request and reused for every row's post; apiurl comes
            // straight from appSettings, the other three through ConfigValues.
            String apiurl = ConfigurationManager.AppSettings["hmis_api_url"];
            String orgunit = ConfigValues.ConfigValue("HMIS_ORG_CODE");
            String username = ConfigValues.ConfigValue("HMIS_USERNAME");
            String password = ConfigValues.ConfigValue("HMIS_PASSWORD");

            // Called ahead of the loop, before any indexed read of HMISDataList.dataelement_uid or
            // categoryoptioncombo_uid.
            HMISDataList.HmisResult();

            // The anonymous object's property name becomes the procedure's monthname parameter.
            // FirstOrDefault yields null when no row comes back, and the dt.initdt read on the
            // next line then throws a NullReferenceException.
            date_dt dt = DapperHelper.QueryStoredProcedure<date_dt>("sp_Month2Date", new { monthname }).FirstOrDefault();
            // initdt and finaldt are passed under those same names. Dapper fills one
            // ipdmorbidity_dt per result row by matching column names to property names, and
            // ToList runs the query fully before any post starts.
            var Res = DapperHelper.QueryStoredProcedure<ipdmorbidity_dt>("sp_HMISIPDMorbidity", new { dt.initdt, dt.finaldt }).ToList();


            // Each row is posted on its own, so N rows mean N HTTP requests, each with one
            // attributeOptionCombo and its 24 values.
            foreach (ipdmorbidity_dt d in Res)
            {
                List<DHIS2GetUIdValuesController.DHIS2_ICD_DataValue> dv = new List<DHIS2GetUIdValuesController.DHIS2_ICD_DataValue>();
                // dataValues holds a reference to dv, so the Add calls after this initializer
                // still land in root.dataValues. completeDate is the server's local date at
                // request time. period drops every slash from monthname, so "12/34" becomes
                // "1234".
                DHIS2GetUIdValuesController.DHIS2_ICD_Root root = new DHIS2GetUIdValuesController.DHIS2_ICD_Root()
                {
                    dataSet = "CjuEkVeLgsT",
                    completeDate = DateTime.Now.ToString("yyyy-MM-dd"),
                    period = monthname.Replace("/", ""),
                    orgUnit = orgunit,
                    attributeOptionCombo = d.hmis_id,

                    dataValues = dv
                };

                // Values run female then male for each age band, and each pair takes consecutive
                // columns in row 0 of both lookup tables. For example, Female_7 reads column 675
                // and male_7 column 676, while Female_70 reads 699 and male_70 700. Counts are
                // sent as integer strings, so zero goes out as "0", always with an empty comment.
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 675], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 675], value = d.Female_7.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 676], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 676], value = d.male_7.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 701], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 701], value = d.Female_28.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 702], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 702], value = d.male_28.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 685], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 685], value = d.Female_1.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 686], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 686], value = d.male_1.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 679], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 679], value = d.Female_4.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 680], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 680], value = d.male_4.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 693], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 693], value = d.Female_14.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 694], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 694], value = d.male_14.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 677], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 677], value = d.Female_19.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 678], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 678], value = d.male_19.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 681], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 681], value = d.Female_29.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 682], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 682], value = d.male_29.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 687], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 687], value = d.Female_39.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 688], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 688], value = d.male_39.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 689], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 689], value = d.Female_49.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 690], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 690], value = d.male_49.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 691], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 691], value = d.Female_59.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 692], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 692], value = d.male_59.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 695], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 695], value = d.Female_69.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 696], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 696], value = d.male_69.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 699], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 699], value = d.Female_70.ToString(), comment = "" });
                dv.Add(new DHIS2GetUIdValuesController.DHIS2_ICD_DataValue() { dataElement = HMISDataList.dataelement_uid[0, 700], categoryOptionCombo = HMISDataList.categoryoptioncombo_uid[0, 700], value = d.male_70.ToString(), comment = "" });

                // The whole root, including the dv list, is serialized by Newtonsoft.Json and sent
                // as a UTF-8 body with content type application/json.
                String DataToPost = Newtonsoft.Json.JsonConvert.SerializeObject(root);
                var content = new StringContent(DataToPost, System.Text.Encoding.UTF8, "application/json");

                // A new HttpClient is created and disposed for every row, so its BaseAddress and
                // Basic header are set again on each pass.
                using (HttpClient client = new HttpClient())
                {
                    // The host address is the hmis_api_url setting read above.
                    String url = apiurl + "dataValueSets";
                    string result = "";

                    SecurityProtocolType defaultProtocol = ServicePointManager.SecurityProtocol;

                    // Posting to an empty relative URI targets this base address itself. The
                    // setting's text is joined to dataValueSets with no separator added, so the
                    // setting must supply its own trailing separator.
                    client.BaseAddress = new Uri(url);
                    // The Basic credential is username, a colon and password, ASCII-encoded and
                    // then Base64-encoded; any non-ASCII character becomes '?' in the bytes.
                    byte[] cred = System.Text.Encoding.ASCII.GetBytes(username + ":" + password);
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(cred));

                    //HTTP POST
                    var response = client.PostAsync(@"", content).Result;
                    // A rejected post ends the request with the remote status and body.
                    result = response.Content.ReadAsStringAsync().Result;
                    // Rows posted before a rejected one stay posted, and later rows are never
                    // sent, so running the same month again resends the earlier rows too.
                    if (!response.IsSuccessStatusCode)
                    {
                        return Content(response.StatusCode, result);
                    }
                }
            }

                // Ok is returned with no body when every post succeeded.
                return Ok();
        }

        /// <summary>
        /// Holds one sp_HMISIPDMorbidity row, with each property set by Dapper from the column of
        /// the same name. Get sends hmis_id as the attributeOptionCombo and the 24 Female_ and
        /// male_ age columns as values.
        /// </summary>
        public class ipdmorbidity_dt
        {
            public String hmis_id { get; set; }
            public String icdcode { get; set; }
            public String icdcode_uid { get; set; }
            public String Particular { get; set; }
            public int Female_7 { get; set; }
            public int male_7 { get; set; }
            public int Female_28 { get; set; }
            public int male_28 { get; set; }
            public int Female_1 { get; set; }
            public int male_1 { get; set; }
            public int Female_4 { get; set; }
            public int male_4 { get; set; }
            public int Female_14 { get; set; }
            public int male_14 { get; set; }
            public int Female_19 { get; set; }
            public int male_19 { get; set; }
            public int Female_29 { get; set; }
            public int male_29 { get; set; }
            public int Female_39 { get; set; }
            public int male_39 { get; set; }
            public int Female_49 { get; set; }
            public int male_49 { get; set; }
            public int Female_59 { get; set; }
            public int male_59 { get; set; }
            public int Female_69 { get; set; }
            public int male_69 { get; set; }
            public int Female_70 { get; set; }
            public int male_70 { get; set; }
            public int Female { get; set; }
            public int Male { get; set; }
            public int Total { get; set; }
            public int Death_Female { get; set; }
            public int Death_Male { get; set; }
        }

        /// <summary>
        /// Holds the first row of sp_Month2Date; its two fields become the initdt and finaldt
        /// parameters of the morbidity query.
        /// </summary>
        public class date_dt
        {
            public DateTime initdt { get; set; }
            public DateTime finaldt { get; set; }
        }
    }
}
