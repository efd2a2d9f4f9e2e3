/*
 * Exposes HTTP endpoints for antibiotics entered against an invoice and service: a searchable
 * antibiotic list, insert, per-invoice listing, delete, and an update of bacterial-growth fields.
 * Each action hands a fixed procedure name and its parameters to DapperHelper. Reads return the
 * rows, and writes return a bare 200. Every action except the antibiotic list catches any
 * exception and answers 500 with a JSON object holding success = false and the exception message,
 * so clients must read that shape on failure. The nested classes define the request bodies and row
 * shapes.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Lab
{
    public class AntibioticsListEntryController : ApiController
    {
        #region antibioticsSelect
        [HttpGet]
        [Route("api/AntibioticsListEntry/List")]
        public IHttpActionResult antibioticsSelect(string search = "")
        {
            // When the query string omits search, it defaults to an empty string and is passed on
            // unchanged, so any filtering rule lives in the procedure. There is no try/catch here,
            // so a failure gets Web API's default error response rather than the success/error
            // object the other actions return.
            List<Antibiotic_dt> result = DapperHelper.QueryStoredProcedure<Antibiotic_dt>("sp_antibioticsSelect", new { search }).ToList();
            return Ok(result);
        }

        /// <summary>
        /// The whole object is handed to the helper as its parameter object, so its property names
        /// must stay in step with what the procedure expects.
        /// </summary>
        public class AntibioticsListInsert_dt
        {
            public string inv_no { get; set; }
            public string servid { get; set; }
            public string antibiotics { get; set; }
            public string type { get; set; }
        }

        [HttpPost]
        [Route("api/AntibioticsListEntry")]
        public IHttpActionResult Post(AntibioticsListInsert_dt model)
        {
            try
            {
                // Ok() carries no body, so the caller gets no key or row back and must call Get to
                // see the new entry.
                DapperHelper.ExecuteStoredProcedure("sp_AntibioticsListInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }

        public class AntibioticsListSelect_dt
        {
            public int sn { get; set; }
            public string inv_no { get; set; }
            public string servid { get; set; }
            public string antibiotics { get; set; }
            public string type { get; set; }
        }

        [HttpGet]
        [Route("api/AntibioticsListEntry")]
        public IHttpActionResult Get(string inv_no, string servid)
        {
            try
            {
                // inv_no and servid are bound from the query string with no defaults, so a request
                // missing either one does not select this action.
                List<AntibioticsListSelect_dt> result = DapperHelper.QueryStoredProcedure<AntibioticsListSelect_dt>("sp_antibioticslistSelect", new { inv_no, servid }).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {

                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }
        #endregion

        #region TestReqBacterialUpdate
        public class TestReqBacterialUpdate_dt
        {
            public string inv_no { get; set; }
            public string sn { get; set; }
            public string bacterial_growth { get; set; }
            public string isolated_bacteria { get; set; }
            public string growth_pattern { get; set; }
            public string remarks { get; set; }
        }

        [HttpPost]
        [Route("api/AntibioticsListEntry/TestReqBacterialUpdate")]
        public IHttpActionResult TestReqBacterialUpdate(TestReqBacterialUpdate_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_TestReqBacterialUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }
        #endregion


        #region AntibioticsListEntryDelete
        public class AntibioticsListEntryDelete_dt
        {
            public string inv_no { get; set; }
            public string sn { get; set; }
        }

        [HttpPost]
        [Route("api/AntibioticsListEntry/Delete")]
        public IHttpActionResult AntibioticsListEntryDelete(AntibioticsListEntryDelete_dt model)
        {
            try
            {
                // Delete is routed as POST with inv_no and sn in the body. Here sn is a string,
                // while the row class AntibioticsListSelect_dt carries it as an int.
                DapperHelper.ExecuteStoredProcedure("sp_antibioticslistDelete", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = errorMessage }));
            }
        }
        #endregion

        #region Dropdown 1
        /// <summary>
        /// sp_antibioticsSelect
        /// </summary>

        public class Antibiotic_dt
        {
            public string antibiotics { get; set; }
            public int sn { get; set; }
        }
        #endregion


    }
}
