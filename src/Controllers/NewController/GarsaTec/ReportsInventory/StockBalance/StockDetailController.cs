/*
 * Returns stock detail rows between two dates from one stored procedure, or a 500 carrying the
 * exception message when it throws.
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
    public class StockDetailController : ApiController
    {
        [HttpGet]
        [Route("api/StockDetailSelect")]
        public IHttpActionResult Select(DateTime init, DateTime final)
        {
            try
            {
                // Both dates go to the procedure exactly as given, in either order; all range
                // handling happens there.
                List<StockDetail_dt> obj = DapperHelper.QueryStoredProcedure<StockDetail_dt>("sp_StockDetailSelect", new { init, final}).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
