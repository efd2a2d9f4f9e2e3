/*
 * Handles the draft receipt book. A POST route passes the posted DraftReceiptBookInsert_dt
 * straight to sp_DraftReceiptBookInsert, and two GET routes read sp_DraftReceiptBookSummary and
 * sp_DraftReceiptBookSum for a userid, login_id and session_id. Unlike the other reports, these
 * reads take no date range or firm. Every route turns an exception into a 500 response with status
 * false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment.CollectionAccountRegister.DraftReceipt
{
    public class DraftReceiptBookController : ApiController
    {
        /// <summary>
        /// The posted model is bound from the request body and handed to the procedure with no
        /// further checks here.
        /// </summary>
        [HttpPost]
        [Route("api/DraftReceiptBookInsert")]

        public IHttpActionResult Post(DraftReceiptBookInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DraftReceiptBookInsert", model);
                // Success returns 200 with no body, so the caller gets no generated key or row
                // count back from this route.
                return Ok();
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    status = false,
                    error = msg
                }));
            }
        }

        /// <summary>
        /// userid, login_id and session_id are all required; the sum route below takes the same
        /// three, so one query string serves both.
        /// </summary>
        [HttpGet]
        [Route("api/DraftReceiptBookSummary")]

        public IHttpActionResult GetData(int userid, int login_id, int session_id)
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<DraftReceiptBookSummary_dt>("sp_DraftReceiptBookSummary", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id
                });

                return Ok(obj.ToList());
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    status = false,
                    error = msg
                }));
            }
        }
        [HttpGet]
        [Route("api/DraftReceiptBookSum")]

        public IHttpActionResult Sum(int userid, int login_id, int session_id)
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<DraftReceiptBookSum_dt>("sp_DraftReceiptBookSum", new
                {
                    userid = userid,
                    login_id = login_id,
                    session_id = session_id
                });

                return Ok(obj.ToList());
            }
            catch (Exception ex)
            {
                var msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    status = false,
                    error = msg
                }));
            }
        }
    }
}
