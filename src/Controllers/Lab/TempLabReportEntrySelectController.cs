/*
 * Serves a temporary lab report entry flow. A search action lists invoices, two lookups return an
 * invoice's groups and its per-test progress rows, and a post action hands init, final, userid and
 * grpid to a stored procedure. Every action goes through DapperHelper and keeps no state between
 * calls.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class TempLabReportEntrySelectController : ApiController
    {

        [HttpGet]
        [Route("api/TempLabReportEntrySelect/")]
        public IHttpActionResult Get(string search, int userid)
        {
            // A missing search argument binds as null and is replaced by an empty string before
            // reaching sp_Temp_labreportEntrySelect. The rows are then wrapped as an object with a
            // results property, unlike the bare arrays the other actions return.
            var results = DapperHelper.QueryStoredProcedure<Temp_labreportEntrySelect>("sp_Temp_labreportEntrySelect", new { search = search ?? "", userid = userid }).ToList();
            return Ok(new { results });
        }

        public class Temp_labreportEntrySelect
        {
            public string inv_no { get; set; }
            public DateTime ddate { get; set; }
            public string labno { get; set; }
            public string pname { get; set; }
            public int age { get; set; }
            public string sex { get; set; }
            public string barcode { get; set; }
            public string telephone { get; set; }
            public string footer { get; set; }
            public decimal dueamt { get; set; }
            public string p_type { get; set; }
            public int hospid { get; set; }
        }




        /// <summary>
        /// The route prefix is api/TempLabReportEntryPost, not the api/TempLabReportEntrySelect
        /// prefix the other actions share.
        /// </summary>
        [HttpPost]
        [Route("api/TempLabReportEntryPost/")]
        public IHttpActionResult Post(Temp_labreportEntryInsert model)
        {
            // The procedure's return value is discarded, so the response is 200 with no body
            // whenever the call returns without throwing. If the body is empty, model binds as
            // null and reading model.init throws before any database call.
            _ = DapperHelper.ExecuteStoredProcedure("sp_Temp_labreportEntryInsert", new { init = model.init, final = model.final, userid = model.userid, grpid = model.grpid });
            return Ok();
        }

        /// <summary>
        /// All four fields are strings, including userid and grpid, so they reach the procedure as
        /// text and any conversion happens there.
        /// </summary>
        public class Temp_labreportEntryInsert
        {
            public string init { get; set; }
            public string final { get; set; }
            public string userid { get; set; }
            public string grpid { get; set; }
        }




        [HttpGet]
        [Route("api/TempLabReportEntrySelect/OpdrecLabSelectById")]
        public IHttpActionResult OpdrecLabSelectById(string inv_no, int grpid)
        {
            // grpid narrows the rows to one group of the invoice, and it has the same int type as
            // the grpid values that OpdrecLabGroupTempSelectById returns.
            List<sp_OpdrecLabSelectById_dt> results = DapperHelper.QueryStoredProcedure<sp_OpdrecLabSelectById_dt>("sp_OpdrecLabSelectById", new { inv_no = inv_no, grpid = grpid }).ToList();
            return Ok(results);
        }


        /// <summary>
        /// The sample_collected, resulted, verified and reported flags, each paired with a
        /// username, give one test's progress. sample_date is a string while report_datetime is a
        /// DateTime.
        /// </summary>
        public class sp_OpdrecLabSelectById_dt
        {
            public string sample_no { get; set; }
            public int sn { get; set; }
            public int servid { get; set; }
            public bool done { get; set; }
            public string servname { get; set; }
            public bool formatted { get; set; }
            public int lines { get; set; }
            public int serial { get; set; }
            public string sample_date { get; set; }
            public bool sample_collected { get; set; }
            public string sample_username { get; set; }
            public bool resulted { get; set; }
            public string result_username { get; set; }
            public bool verified { get; set; }
            public string verify_username { get; set; }
            public bool reported { get; set; }
            public DateTime report_datetime { get; set; }
        }



        [HttpGet]
        [Route("api/TempLabReportEntrySelect/OpdrecLabGroupTempSelectById")]
        public IHttpActionResult OpdrecLabGroupTempSelectById(string inv_no, int userid)
        {
            List<sp_OpdrecLabGroupTempSelectById> results = DapperHelper.QueryStoredProcedure<sp_OpdrecLabGroupTempSelectById>("sp_OpdrecLabGroupTempSelectById", new { inv_no = inv_no, userid = userid }).ToList();
            return Ok(results);
        }


        public class sp_OpdrecLabGroupTempSelectById
        {
            public int grpid { get; set; }
            public string groupname { get; set; }
        }
    }
}
