/*
 * Reports company-wise purchase returns for one firm and date range. GetData reads rows into
 * CompanywisePurchaseSelect_dt from sp_CompanywisePurchaseReturnSummary, and GetSum reads totals
 * into CompanywisePurchaseSum_dt. The actions are independent and take the same three query
 * values, which callers should keep identical between the two requests. Errors come back as a 500
 * with the exception message.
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
    public class CompanywisePurchaseReturnSummaryController : ApiController
    {
        [HttpGet]
        [Route("api/CompanywisePurchaseReturnSummary")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm)
        {
            try
            {
                var model = DapperHelper.QueryStoredProcedure<CompanywisePurchaseSelect_dt>("sp_CompanywisePurchaseReturnSummary", new { init, final, firm }).ToList();
                return Ok(model);
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = msg }));
            }
        }

        /// <summary>
        /// The route ends in SummarySum, but the procedure called is
        /// sp_CompanywisePurchaseReturnSum; keep both names in mind when tracing a request.
        /// </summary>
        [HttpGet]
        [Route("api/CompanywisePurchaseReturnSummarySum")]
        public IHttpActionResult GetSum(DateTime init, DateTime final, int firm)
        {
            try
            {
                var model = DapperHelper.QueryStoredProcedure<CompanywisePurchaseSum_dt>("sp_CompanywisePurchaseReturnSum", new { init, final, firm }).ToList();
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
