/*
 * Supports editing a draft receipt. A GET route looks it up by ddate and df_no through
 * sp_DraftReceiptEditDisplay, and two POST routes pass a bound model to sp_DraftReceiptUpdate or
 * sp_DraftReceiptDelete. The display route returns whatever rows the procedure yields as a list,
 * possibly empty, so callers must handle zero or several rows. Any exception becomes a 500
 * response with status false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.AccountDepartment
{
    public class DraftReceiptEditController : ApiController
    {
        /// <summary>
        /// Both ddate and df_no are required query values, and Web API's binder parses the date
        /// before this code runs.
        /// </summary>
        [HttpGet]
        [Route("api/DraftReceiptEditDisplay")]

        public IHttpActionResult GetData(DateTime ddate, string df_no)
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<DraftReceiptEditDisplay_dt>("sp_DraftReceiptEditDisplay", new
                {
                    ddate = ddate,
                    df_no = df_no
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
        [HttpPost]
        [Route("api/DraftReceiptUpdate")]

        public IHttpActionResult Update(DraftReceiptUpdate_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DraftReceiptUpdate", model);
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
        /// Delete is exposed as a POST with a body, not as an HTTP DELETE, so clients must post a
        /// DraftReceiptDelete_dt to this route.
        /// </summary>
        [HttpPost]
        [Route("api/DraftReceiptDelete")]

        public IHttpActionResult Delete(DraftReceiptDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DraftReceiptDelete", model);
                // Success is reported as 200 with no body, and nothing about the procedure's
                // outcome is read back.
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
    }
}
