/*
 * Gives the supplier-wise purchase summary for a firm and date range, with the ic flag. GetData
 * returns rows from sp_SupplierwisePurchaseSummarySelect, and GetSum returns totals from
 * sp_SupplierwisePurchaseSummarySum. The two actions are independent, so callers wanting both make
 * two requests with the same arguments. Each turns a failure into a 500 with the exception
 * message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    public class SupplierwisePurchaseSummaryController : ApiController
    {
        [HttpGet]
        [Route("api/SupplierwisePurchaseSummarySelect")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm, bool ic)
        {
            try
            {
                // ToList reads all rows inside the try, so read errors are reported as a 500 like
                // call errors. An empty result gives 200 with an empty array.
                var model = DapperHelper.QueryStoredProcedure<SupplierwisePurchaseSelect_dt>("sp_SupplierwisePurchaseSummarySelect", new { init, final, firm, ic }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }

        /// <summary>
        /// Mirrors GetData's parameters so the totals cover exactly the rows it lists.
        /// </summary>
        [HttpGet]
        [Route("api/SupplierwisePurchaseSummarySum")]
        public IHttpActionResult GetSum(DateTime init, DateTime final, int firm, bool ic)
        {
            try
            {
                var model = DapperHelper.QueryStoredProcedure<SupplierwisePurchaseSum_dt>("sp_SupplierwisePurchaseSummarySum", new { init, final, firm, ic }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }
    }
}
