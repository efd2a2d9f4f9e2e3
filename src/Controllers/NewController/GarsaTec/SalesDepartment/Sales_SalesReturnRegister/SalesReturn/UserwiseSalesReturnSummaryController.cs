/*
 * Serves two read endpoints for sales returns. Each endpoint passes its query-string values to one
 * stored procedure through DapperHelper. Each returns the rows as a JSON list, or a 500 response
 * carrying the exception message on failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.SalesDepartment.Sales_SalesReturnRegister.SalesReturn
{
    public class UserwiseSalesReturnSummaryController : ApiController
    {
        /// <summary>
        /// userid, login_id and session_id are forwarded together as the key for this summary, the
        /// same triple the temporary sales-record actions take.
        /// </summary>
        [HttpGet]
        [Route("api/UserWiseSummaryCrnote")]
        public IHttpActionResult Select(int userid, int login_id, int session_id)
        {
            try
            {
                List<UserWiseSummaryCrnote_dt> res = DapperHelper.QueryStoredProcedure<UserWiseSummaryCrnote_dt>("sp_UserWiseSummaryCrnote", new { userid, login_id, session_id }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

        /// <summary>
        /// Callers must use the route's spelling exactly as written, because matching ignores case
        /// but not missing letters. cr_no is passed through as text.
        /// </summary>
        [HttpGet]
        [Route("api/SalesRetunInvoiceDetails")]
        public IHttpActionResult Invoice(string cr_no)
        {
            try
            {
                List<SalesRetunInvoiceDetails_dt> res = DapperHelper.QueryStoredProcedure<SalesRetunInvoiceDetails_dt>("sp_SalesRetunInvoiceDetails", new { cr_no }).ToList();
                return Ok(res);
            }
            catch (Exception error)
            {
                var message = error.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = message }));
            }
        }

    }
}
