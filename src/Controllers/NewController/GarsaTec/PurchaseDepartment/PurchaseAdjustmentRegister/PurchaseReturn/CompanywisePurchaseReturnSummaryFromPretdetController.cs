/*
 * Reports company-wise purchase returns for a firm and date range through the Predet-named routes
 * and procedures, using the same CompanywisePurchaseGet_dt and CompanywisePurchaseGetSum_dt types
 * as the company adjustment summary. Changing those model classes therefore changes the responses
 * of both controllers. GetData returns rows and GetSum returns totals, and callers request each
 * one separately with identical arguments.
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
    public class CompanywisePurchaseReturnSummaryFromPretdetController : ApiController
    {
        [HttpGet]
        [Route("api/CompanywisePurchaseReturnSummaryFromPredet")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm)
        {
            try
            {
                // An empty result is a 200 with an empty array. Any exception, including one
                // raised while ToList reads rows, becomes a 500.
                var model = DapperHelper.QueryStoredProcedure<CompanywisePurchaseGet_dt>("sp_CompanywisePurchaseReturnSummaryFromPredet", new { init, final, firm }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }

        [HttpGet]
        [Route("api/CompanywisePurchaseReturnSumFromPredet")]
        public IHttpActionResult GetSum(DateTime init, DateTime final, int firm)
        {
            try
            {
                // Same three inputs as GetData, so these totals line up with its rows.
                var model = DapperHelper.QueryStoredProcedure<CompanywisePurchaseGetSum_dt>("sp_CompanywisePurchaseReturnSumFromPredet", new { init, final, firm }).ToList();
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
