/*
 * Returns the stock balance as of a given date, with a batch flag, by passing both values to a
 * stored procedure and returning the rows, or a 500 with the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.StockBalance

{
    public class StockBalanceController : ApiController
    {
        [HttpGet]
        [Route("api/StockBalanceReport")]
        public IHttpActionResult Select(DateTime ddate, bool batch)
        {
            try
            {
                // batch binds from the query string as true or false; the procedure alone decides
                // how the flag shapes the rows.
                List<StockBalance_dt> obj = DapperHelper.QueryStoredProcedure<StockBalance_dt>("sp_StockBalanceGet", new { ddate, batch }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
