/*
 * Serves lookup, insert, update and delete endpoints for sbcode records, each a thin wrapper that
 * sends either the bound request model or a small anonymous object to a named stored procedure
 * through DapperHelper. Reads return the procedure's rows as a bare JSON array, and writes return
 * 200 with no body. Each action has the same catch block, which turns any exception into a 500
 * response carrying Success false and the exception text.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.AccountDocs;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.AccountDocs
{
    public class SbcodeController : ApiController
    {
        [HttpGet]
        [Route("api/SbcodeSelect")]
        public IHttpActionResult SbcodeSelect(string search = "")
        {
            try
            {
                // When the query string omits search, the default value is used, so the procedure
                // still gets a search parameter. ToList fills the list inside the try, so a
                // failure while reading rows still reaches the catch.
                var purchaseterm = DapperHelper.QueryStoredProcedure<sbcodeSelect_dt>("sp_sb_codeInsertSelect", new { search }).ToList();
                return Ok(purchaseterm);
            }
            catch (Exception ex)
            {
                string strerror = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, message = strerror }));
            }
        }

        [HttpPost]
        [Route("api/Sbcode/Insert")]
        public IHttpActionResult Post(sbcode1_dt model)
        {
            try
            {
                // Insert and Update take the same sbcode1_dt shape and differ only in which
                // procedure runs. Insert's route uses Sbcode, while Update and Delete use Sbcode1.
                DapperHelper.ExecuteStoredProcedure("sp_SB_CODEInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strerror = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, message = strerror }));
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
                string strerror = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, message = strerror }));
            }
        }

        [HttpGet]
        [Route("api/SbcodeByGrCodeSelect")]
        public IHttpActionResult Select(int gr_code)
        {
            try
            {
                // gr_code has no default, so callers must supply it in the query string. Only the
                // rows the procedure returns for that gr_code come back.
                var purchaseterm = DapperHelper.QueryStoredProcedure<sbcode1Select_dt>("sp_SB_CODESelect", new { gr_code }).ToList();
                return Ok(purchaseterm);
            }
            catch (Exception ex)
            {
                string strerror = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, message = strerror }));
            }
        }

        [HttpPost]
        [Route("api/Sbcode1/Delete")]
        public IHttpActionResult Delete(sbcode1Delete_dt model)
        {
            try
            {
                // Deletion is a POST whose body binds to sbcode1Delete_dt rather than the full
                // sbcode1_dt model used by insert and update.
                DapperHelper.ExecuteStoredProcedure("sp_SB_CODEDelete", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string strerror = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, message = strerror }));
            }
        }
    }
}
