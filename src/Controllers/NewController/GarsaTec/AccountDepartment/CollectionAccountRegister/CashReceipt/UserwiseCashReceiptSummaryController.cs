/*
 * Serves the user-wise cash receipt summary as one GET. It sends the init and final dates and firm
 * to a stored procedure and returns the rows as a list with 200. Any exception gives a 500 with
 * success set to false and the exception message.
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
    public class UserwiseCashReceiptSummaryController : ApiController
    {
        [HttpGet]
        [Route("api/UserwiseCashReceiptSummary")]
        public IHttpActionResult GetData(
            DateTime init,
            DateTime final,
            int firm
           )
        {
            try
            {
                // All three inputs are required; a request missing one does not reach this action.
                var result = DapperHelper.QueryStoredProcedure<UserwiseCashReceiptSummary_dt>("sp_UserwiseCashReceiptSummary", new
                {
                    init,
                    final,
                    firm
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
