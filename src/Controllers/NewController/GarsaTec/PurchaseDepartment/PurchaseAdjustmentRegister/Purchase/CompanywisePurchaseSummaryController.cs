/*
 * Exposes two GET endpoints over the same date range and firm: one returns the rows of
 * sp_CompanywisePurchaseSummarySelect, the other the rows of sp_CompanywisePurchaseSummarySum. The
 * two calls share no state and can come in any order. Each returns its list with 200, or an
 * anonymous object with success = false and the message with status 500 on any exception.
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
    public class CompanywisePurchaseSummaryController : ApiController
    {
        [HttpGet]
        [Route("api/CompanywisePurchaseSummarySelect")]
        public IHttpActionResult GetData(DateTime init, DateTime final, int firm)
        {
            try
            {
                List<CompanywisePurchaseSelect_dt> response = DapperHelper.QueryStoredProcedure<CompanywisePurchaseSelect_dt>("sp_CompanywisePurchaseSummarySelect", new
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
                // Only ex.Message is sent back, and the success flag appears only in this error
                // body, since the success path returns the bare list.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/CompanywisePurchaseSummarySum")]
        public IHttpActionResult GetSum(DateTime init, DateTime final, int firm)
        {
            try
            {
                List<CompanywisePurchaseSum_dt> response = DapperHelper.QueryStoredProcedure<CompanywisePurchaseSum_dt>("sp_CompanywisePurchaseSummarySum", new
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
