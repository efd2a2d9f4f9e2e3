/*
 * Offers two GET endpoints that take the same date range and firm: GetData returns the rows of
 * sp_CompanywisePurchaseSummaryGet and GetSum the rows of sp_CompanywisePurchaseSummarySumGet. The
 * methods are independent and keep no state between calls. Each turns any exception into a 500
 * response whose body holds success = false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase
{
    /// <summary>
    /// Both actions use attribute routes, so the method names GetData and GetSum play no part in
    /// the URLs; only the Route strings do.
    /// </summary>
    public class CompanywisePurchaseSummaryFromPurcdetController : ApiController
    {
        [HttpGet]
        [Route("api/CompanywisePurchaseSummaryGet")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm)
        {
            try
            {
                List<CompanywisePurchaseGet_dt> response = DapperHelper.QueryStoredProcedure<CompanywisePurchaseGet_dt>("sp_CompanywisePurchaseSummaryGet", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm
                }).ToList();

                return Ok(response);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/CompanywisePurchaseSummarySumGet")]
        public IHttpActionResult GetSum(DateTime init, DateTime final, int firm)
        {
            try
            {
                // An empty result set gives an empty list, which Ok sends as 200 with an empty
                // collection rather than as an error.
                List<CompanywisePurchaseGetSum_dt> response = DapperHelper.QueryStoredProcedure<CompanywisePurchaseGetSum_dt>("sp_CompanywisePurchaseSummarySumGet", new
                {
                    @init = init,
                    @final = final,
                    @firm = firm
                }).ToList();

                return Ok(response);

            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
