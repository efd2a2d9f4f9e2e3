/*
 * Exposes two GET reports for draft receipts, running sp_AreawiseDraftReceiptSummary and
 * sp_AreawiseDraftReceiptSum with identical init, final, firm, comp_code and search values. The
 * rows are read into the same AreawiseCashReceiptSummary_dt and AreawiseCashReceiptSum_dt types
 * that the debit note area report uses, so either procedure's result columns must keep fitting
 * types shared with that report. Failures return 500 with status false and the message.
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
    public class AreawiseDraftReceiptSummaryController : ApiController
    {
        /// <summary>
        /// comp_code is required here too; only search is optional and defaults to an empty string.
        /// </summary>
        [HttpGet]
        [Route("api/AreawiseDraftReceiptSummary")]

        public IHttpActionResult GetData(DateTime init, DateTime final, int firm, int comp_code, string search = "")
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<AreawiseCashReceiptSummary_dt>("sp_AreawiseDraftReceiptSummary", new
                {
                    init = init,
                    final = final,
                    firm = firm,
                    comp_code = comp_code,
                    search = search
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
        /// <summary>
        /// The sum route accepts exactly the same parameters as the summary route, so the same
        /// query string can drive both calls.
        /// </summary>
        [HttpGet]
        [Route("api/AreawiseDraftReceiptSum")]

        public IHttpActionResult Sum(DateTime init, DateTime final, int firm, int comp_code, string search = "")
        {
            try
            {
                var obj = DapperHelper.QueryStoredProcedure<AreawiseCashReceiptSum_dt>("sp_AreawiseDraftReceiptSum", new
                {
                    init = init,
                    final = final,
                    firm = firm,
                    comp_code = comp_code,
                    search = search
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
