/*
 * Wraps a set of stored procedures around tAdjrec and the excess stock adjustment. One POST
 * inserts a row, a GET lists rows by user, login and session id, and two POSTs delete either one
 * row by serial or everything. A final POST calls sp_StockAdjustmentXcessInsert. The controller
 * has no fields, so any state or order shared by these calls is kept in the database, and every
 * action returns the same 500 body on failure.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.StockAdjustmentSection
{
    public class StockAdjustmentXcessController : ApiController
    {
        [HttpPost]
        [Route("api/tAdjrecInsert")]
        public IHttpActionResult Insert(TadjrecInsert_dt model)
        {
            try
            {
                // The whole TadjrecInsert_dt body goes to the procedure, and its property names
                // become the parameter names.
                DapperHelper.ExecuteStoredProcedure("sp_tAdjrecinsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/tAdjrecGet")]
        public IHttpActionResult Get(int userid, int login_id, int session_id)
        {
            try
            {
                // The three ids travel as separate parameters named userid, login_id and
                // session_id; these names must match the procedure's parameters and the
                // query-string keys.
                var res = DapperHelper.QueryStoredProcedure<TadjrecGet_dt>("sp_tAdjrecGet", new { userid, login_id, session_id}).ToList();
                return Ok(res);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpPost]
        [Route("api/tAdjrecDeleteBySN")]
        public IHttpActionResult DeleteBySN(TPurchDetDeleteBySN_dt model)
        {
            try
            {
                // The body type is TPurchDetDeleteBySN_dt, and only its property names matter to
                // the procedure call.
                DapperHelper.ExecuteStoredProcedure("sp_tAdjrecDeleteBySn", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpPost]
        [Route("api/DeleteAllFromtAdjrec")]
        public IHttpActionResult DeleteAll(DeleteAllFromTempTable_dt model)
        {
            try
            {
                // The DeleteAllFromTempTable_dt model's properties are the only parameters
                // sp_DeleteAllFromtAdjrec receives, so the deletion's scope depends on what the
                // client puts in them.
                DapperHelper.ExecuteStoredProcedure("sp_DeleteAllFromtAdjrec", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpPost]
        [Route("api/StockAdjustmentXcessInsert")]
        public IHttpActionResult XcessInsert(StockAdjustmentXcessInsert_dt model)
        {
            try
            {
                // Its success answer is an empty 200, with the same error path as the other
                // actions.
                DapperHelper.ExecuteStoredProcedure("sp_StockAdjustmentXcessInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
