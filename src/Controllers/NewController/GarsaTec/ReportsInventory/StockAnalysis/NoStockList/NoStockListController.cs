/*
 * Returns the no-stock list for a firm and company code as JSON by passing both query values to a
 * stored procedure; any exception becomes a 500 response with success false and the exception
 * message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.StockAnalysis.NoStockList
{
    public class NoStockListController : ApiController
    {
        [HttpGet]
        [Route("api/NoStockListSelect")]
        public IHttpActionResult Select(int firm, int compcode)
        {
            try
            {
                // ToList reads every row inside the try, so a failure while reading still lands in
                // the catch.
                List<NoStockListSelect_dt> obj = DapperHelper.QueryStoredProcedure<NoStockListSelect_dt>("sp_NoStockListSelect", new { firm, compcode }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
