/*
 * Handles stock-adjustment shortages with one write and one read. POST
 * api/StockAdjustmentShortInsert passes its body model to sp_StockAdjustmentShortInsert and
 * answers with an empty 200. GET api/StockAdjustmentShortReport returns rows from
 * sp_StockAdjustmentShortReport for an inv_no.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.PurchaseDepartment.StockAdjustmentSection
{
    public class StockAdjustmentShortController : ApiController
    {
        [HttpPost]
        [Route("api/StockAdjustmentShortInsert")]
        public IHttpActionResult Insert(StockAdjustmentShortInsert_dt model)
        {
            try
            {
                // No result is read back, so the caller learns only success or a 500 with the
                // exception message, not a new key or a count.
                DapperHelper.ExecuteStoredProcedure("sp_StockAdjustmentShortInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/StockAdjustmentShortReport")]
        public IHttpActionResult Report(string inv_no)
        {
            try
            {
                // The key is spelled inv_no here, which differs from invno in the stock-adjustment
                // slip endpoint, so clients must match each route's spelling.
                var res = DapperHelper.QueryStoredProcedure<StockAdjustmentShortReport_dt>("sp_StockAdjustmentShortReport", new { inv_no }).ToList();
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
