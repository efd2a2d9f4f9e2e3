/*
 * Exposes two GET reports for draft receipts by date, returning the rows of
 * sp_DatewiseDraftReceiptSummary and sp_DatewiseDraftReceiptSum as JSON lists. The two routes take
 * different filters, so they are separate calls rather than a pair sharing one query string. Any
 * exception becomes a 500 response with status false and the message.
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
    public class DatewiseDraftReceiptSummaryController : ApiController
    {
        [HttpGet]
        [Route("api/DatewiseDraftReceiptSummary")]

        public IHttpActionResult GetData(DateTime init, DateTime final, int firm)
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<DatewiseDraftReceiptSummary_dt>("sp_DatewiseDraftReceiptSummary", new
                {
                    init = init,
                    final = final,
                    firm = firm
                });

                // An empty result is returned as an empty list with status 200.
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
        /// <summary>
        /// The sum route needs comp_code and pt_code on top of init, final and firm, and none of
        /// them is optional; the summary route sends neither, so a client showing both must keep
        /// track of these two values on its own.
        /// </summary>
        [HttpGet]
        [Route("api/DatewiseDraftReceiptSum")]

        public IHttpActionResult Sum(DateTime init, DateTime final, int firm, int comp_code, int pt_code)
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<DatewiseDraftReceiptSum_dt>("sp_DatewiseDraftReceiptSum", new
                {
                    init = init,
                    final = final,
                    firm = firm,
                    comp_code = comp_code,
                    pt_code = pt_code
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
