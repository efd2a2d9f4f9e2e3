/*
 * Two lab endpoints backed by stored procedures. The GET returns the report-entry rows held for
 * one user. The POST runs sp_TestReqAllById for a user and invoice number and replies with an
 * empty 200. Neither action catches exceptions, so database errors reach the Web API error
 * handling.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class TestReqReportEntrySelectController : ApiController
    {
        [HttpGet]
        [Route("api/TestReqReportEntrySelect/")]
        public IHttpActionResult Get(int userid)
        {
            var result = DapperHelper.QueryStoredProcedure<temp_TestReqReportEntrySelect_dt>(
                                        @"sp_temp_TestReqReportEntrySelect", new { userid = userid })
                                        .ToList();

            // The rows are wrapped in an anonymous object, so the JSON is {"result": [...]} rather
            // than a bare array, and clients must read the result property.
            return Ok(new { result });
        }
        [HttpPost]
        [Route("api/TestReqReportEntrySelect/TestReqAllById")]
        public IHttpActionResult Post(TestReqAllById_dt model)
        {
            // The posted TestReqAllById_dt, with userid and inv_no, is passed as the procedure's
            // parameter object.
            DapperHelper.ExecuteStoredProcedure(
                           "sp_TestReqAllById", model);
            return Ok();
        }
        /// <summary>
        /// Row shape read from sp_temp_TestReqReportEntrySelect. Each property must match a
        /// returned column name to be filled.
        /// </summary>
        public class temp_TestReqReportEntrySelect_dt
        {
            public int setupserial { get; set; }
            public int servid { get; set; }
            public int master_servid { get; set; }
            public string particular { get; set; }
            public string result { get; set; }
            public string unit { get; set; }
            public string datatype { get; set; }
            public string minvalue { get; set; }
            public string maxvalue { get; set; }
            public string specialrange { get; set; }
            public string comment { get; set; }
            public int sn { get; set; }
            public int minyear { get; set; }
            public int maxyear { get; set; }
            public int maxmonth { get; set; }
            public int minmonth { get; set; }
            public int id { get; set; }
            public string image { get; set; }
            public string method { get; set; }
            public Boolean verified { get; set; }
            public int sn1 { get; set; }
            public Boolean lab_params_check { get; set; }
            public int serial{ get; set; }
            public bool formatted{ get; set; }
        }
        public class TestReqAllById_dt
        {
            public int userid { get; set; }
            public string inv_no { get; set; }
        }
    }
}
