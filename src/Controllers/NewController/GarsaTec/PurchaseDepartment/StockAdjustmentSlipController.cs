/*
 * Exposes GET api/StockAdjustmentSlip, which sends an invno query value to sp_StockAdjustmentSlip
 * and returns its rows as StockAdjustmentSlip_dt objects.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment
{
    public class StockAdjustmentSlipController : ApiController
    {
        [HttpGet]
        [Route("api/StockAdjustmentSlip")]
        public IHttpActionResult Details(string invno)
        {
            try
            {
                // The key is invno with no underscore, unlike the inv_no used by the adjustment
                // report, so a client using the other spelling will not bind it.
                var res = DapperHelper.QueryStoredProcedure<StockAdjustmentSlip_dt>("sp_StockAdjustmentSlip", new { invno }).ToList();
                return Ok(res);
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
