/*
 * Records and totals user-wise cash summaries. SalesReturnBookInsert posts the body-bound model to
 * sp_UserwiseCashSummaryInsert and answers with an empty 200. Sum returns total rows from
 * sp_UserwiseCashSummarySum for a user, login and session. Both turn any exception into a 500 with
 * success false and the message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment
{ 
    public class UserwiseCashSummaryController : ApiController
    {
        #region UserwiseCashSummary Insert------Page No.162

        [HttpPost]
        [Route("api/UserwiseCashSummaryInsert")]
        public IHttpActionResult SalesReturnBookInsert(UserwiseCashSummaryInsert_dt model)
        {
            try
            {
                // Nothing is read back from the procedure, so the caller sees only an empty 200 or
                // the 500.
                DapperHelper.ExecuteStoredProcedure(@"sp_UserwiseCashSummaryInsert", model);

                return Ok();
            }
            catch (Exception e)
            {
                var message = e.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    success = false,
                    message
                }));
            }
        }

        #endregion
        #region UserwiseCashSummary Sum------Page No.162

        [HttpGet]
        [Route("api/UserwiseCashSummarySum")]
        public IHttpActionResult Sum(int new_userid, int login_id, int session_id)
        {
            try
            {
                // The user id is sent under the name new_userid rather than userid as in the other
                // summary calls; renaming the method parameter would change the name the helper
                // receives.
                var summary = DapperHelper.QueryStoredProcedure<UserwiseCashSummarySum_dt>(@"sp_UserwiseCashSummarySum", new
                {
                    new_userid,
                    login_id,
                    session_id
                }).ToList();
                return Ok(summary);
            }
            catch (Exception e)
            {
                var message = e.Message;

                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new
                {
                    success = false,
                    message
                }));
            }

        }
        #endregion
}
}
