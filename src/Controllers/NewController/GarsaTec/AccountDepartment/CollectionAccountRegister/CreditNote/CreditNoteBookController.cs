/*
 * Inserts a credit note book entry through one procedure and serves its summary rows and sums
 * through two others. The summary filters by pt_code, userid, login_id, session_id and an optional
 * search text. The sum takes the same filters without pt_code. All three actions catch any
 * exception and reply 500 with success set to false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment.CollectionAccountRegister.CreditNote
{
    public class CreditNoteBookController : ApiController
    {
        [HttpPost]
        [Route("api/CreditNoteBookInsert")]
        public IHttpActionResult Post(CreditNoteBookInsert_dt model)
        {
            try
            {
                // The bound model is handed to the procedure whole. Success gives a bare 200, and
                // nothing the call returns reaches the caller.
                DapperHelper.ExecuteStoredProcedure("sp_CreditNoteBookInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }

        [HttpGet]
        [Route("api/CreditNoteBookSummary")]
        public IHttpActionResult GetData(
          int pt_code,
          int userid,
          int login_id,
          int session_id,
          string search = ""
         )
        {
            try
            {
                // pt_code is passed here but not to the sum procedure, so the summary and the sum
                // can be narrowed by different inputs.
                var result = DapperHelper.QueryStoredProcedure<CreditNoteBookSummary_dt>("sp_CreditNoteBookSummary", new
                {
                    pt_code,
                    userid,
                    login_id,
                    session_id,
                    search = search
                }).ToList();

                return Ok(result);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }

        [HttpGet]
        [Route("api/CreditNoteBookSum")]
        public IHttpActionResult Sum(
          int userid,
          int login_id,
          int session_id,
          string search = ""
         )
        {
            try
            {
                // Rows are listed inside the try, so read failures are caught too. No rows gives
                // an empty array.
                var result = DapperHelper.QueryStoredProcedure<CreditNoteBookSum_dt>("sp_CreditNoteBookSum", new
                {
                    userid,
                    login_id,
                    session_id,
                    search = search
                }).ToList();

                return Ok(result);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }
    }
}
