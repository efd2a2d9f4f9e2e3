/*
 * Serves two views of the company adjustment summary for one firm and date range. GetData returns
 * the row list from sp_CompanyAdjustmentSummaryFromAdjrec, and GetSum returns the totals from
 * sp_CompanyAdjustmentSumFromAdjrec. The actions share no state, so a client that needs both rows
 * and totals calls each one separately, in either order. It should send identical init, final and
 * firm values so the totals match the rows.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseAdjustmentRegister.Adjustment
{
    public class CompanywiseAdjustmentSummaryFromAdjrecController : ApiController
    {
        [HttpGet]
        [Route("api/CompanyAdjustmentSummaryFromAdjrec")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm)
        {
            try
            {
                // When no rows match, the reply is still 200 with an empty JSON array, not an
                // error.
                var model = DapperHelper.QueryStoredProcedure<CompanywisePurchaseGet_dt>("sp_CompanyAdjustmentSummaryFromAdjrec", new { init, final, firm }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }

        /// <summary>
        /// Takes the same three parameters as GetData but reads the sum procedure into
        /// CompanywisePurchaseGetSum_dt.
        /// </summary>
        [HttpGet]
        [Route("api/CompanyAdjustmentSumFromAdjrec")]
        public IHttpActionResult GetSum(DateTime init, DateTime final, int firm)
        {
            try
            {
                var model = DapperHelper.QueryStoredProcedure<CompanywisePurchaseGetSum_dt>("sp_CompanyAdjustmentSumFromAdjrec", new { init, final, firm }).ToList();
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
