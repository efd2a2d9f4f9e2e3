/*
 * Exposes search, insert, update, list-by-group and delete endpoints for sub-codes, each a single
 * stored procedure call. Every action catches any exception and answers 500 with a body holding
 * result false and the exception message. Successful writes return an empty 200.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.AccountDocs;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.AccountDocs
{
    public class SubcodeController : ApiController
    {
        [HttpGet]
        [Route("api/SbcodeSelect")]
        public IHttpActionResult SbcodeSelect(string search = "")
        {
            // The list is built with ToList inside the try, so errors raised while reading rows
            // are caught here too.
            try
            {
                // Omitting search binds the default empty string, which the procedure receives as
                // is.
                var result = DapperHelper.QueryStoredProcedure<sbcodeSelect_dt>("sp_sb_codeInsertSelect", new { search }).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { result = false, message }));
            }
        }

        [HttpPost]
        [Route("api/Sbcode/Insert")]
        public IHttpActionResult Post(sbcode1_dt model)
        {
            try
            {
                // Insert and update take the same sbcode1_dt body and differ only in the procedure
                // they call.
                DapperHelper.ExecuteStoredProcedure("sp_SB_CODEInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { result = false, message }));
            }
        }

        [HttpPost]
        [Route("api/Sbcode1/Update")]
        public IHttpActionResult Update(sbcode1_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_SB_CODEUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { result = false, message }));
            }
        }

        [HttpGet]
        [Route("api/SbcodeByGrCodeSelect")]
        public IHttpActionResult Select(int gr_code)
        {
            try
            {
                // Lists sub-codes under one gr_code, using the same row type as the search
                // endpoint.
                var result = DapperHelper.QueryStoredProcedure<sbcodeSelect_dt>("sp_SB_CODESelect", new { gr_code }).ToList();
                return Ok(result);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { result = false, message }));
            }
        }

        [HttpPost]
        [Route("api/Sbcode1/Delete")]
        public IHttpActionResult Delete(sbcode1Delete_dt model)
        {
            try
            {
                // Delete takes its own sbcode1Delete_dt body rather than the full sub-code model.
                DapperHelper.ExecuteStoredProcedure("sp_SB_CODEDelete", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { result = false, message }));
            }
        }
    }
}
