/*
 * Writes a cash receipt book entry through one stored procedure and reads entries back through two
 * others, one for summary rows and one for sums. Both reads filter by userid, login_id, session_id
 * and an optional search text. The POST body is bound to CashReceiptBookInsert_dt and passed whole
 * to the insert procedure. Every action catches any exception and replies 500 with success set to
 * false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment.CollectionAccountRegister.CashReceipt
{
    public class CashReceiptBookController : ApiController
    {
        [HttpPost]
        [Route("api/CashReceiptBookInsert")]
        public IHttpActionResult Post(CashReceiptBookInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_CashReceiptBookInsert", model);
                // A successful insert replies with a bare 200 and no body; nothing the call
                // returns reaches the caller.
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message = msg }));
            }
        }

        [HttpGet]
        [Route("api/CashReceiptBookSummary")]
        public IHttpActionResult GetData(
          int userid,
          int login_id,
          int session_id,
          string search = ""
         )
        {
            try
            {
                // The rows are listed inside the try, so a failure while reading them is caught as
                // well. An empty result still gives a 200 with an empty array.
                var result = DapperHelper.QueryStoredProcedure<CashReceiptBookSummary_dt>("sp_CashReceiptBookSummary", new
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

        [HttpGet]
        [Route("api/CashReceiptBookSum")]
        public IHttpActionResult Sum(
          int userid,
          int login_id,
          int session_id,
          string search = ""
         )
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<CashReceiptBookSum_dt>("sp_CashReceiptBookSum", new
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
