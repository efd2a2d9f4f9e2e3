/*
 * Gives the supplier-wise purchase return summary for a firm and date range, with the ic flag. It
 * reuses SupplierwisePurchaseSelect_dt and SupplierwisePurchaseSum_dt from the purchase summary,
 * so both endpoints depend on those shapes. GetData returns rows and GetSum returns totals,
 * through two independent requests that should carry identical values.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseAdjustmentRegister.PurchaseReturn
{
    public class SupplierwisePurchaseReturnSummaryController : ApiController
    {
        [HttpGet]
        [Route("api/SupplierwisePurchaseReturnSummarySelect")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm, bool ic)
        {
            try
            {
                // The route ends in SummarySelect while the procedure is
                // sp_SupplierwisePurchaseReturnSummary. ToList reads rows inside the try.
                var model = DapperHelper.QueryStoredProcedure<SupplierwisePurchaseSelect_dt>("sp_SupplierwisePurchaseReturnSummary", new { init, final, firm, ic }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }

        /// <summary>
        /// The route is SupplierwisePurchaseReturnSum with no Summary in it. It takes the same four
        /// inputs as GetData.
        /// </summary>
        [HttpGet]
        [Route("api/SupplierwisePurchaseReturnSum")]
        public IHttpActionResult GetSum(DateTime init, DateTime final, int firm, bool ic)
        {
            try
            {
                var model = DapperHelper.QueryStoredProcedure<SupplierwisePurchaseSum_dt>("sp_SupplierwisePurchaseReturnSum", new { init, final, firm, ic }).ToList();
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
