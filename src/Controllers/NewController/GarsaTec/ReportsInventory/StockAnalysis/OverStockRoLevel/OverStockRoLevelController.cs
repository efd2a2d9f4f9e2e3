/*
 * Returns re-order-level report rows for a firm, re-order level and group id by passing them to a
 * stored procedure, and answers 500 with the exception message if anything throws.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.StockAnalysis.OverStockRoLevel
{
    public class OverStockRoLevelController : ApiController
    {
        [HttpGet]
        [Route("api/ReOrderLevelReport")]
        public IHttpActionResult Select(string firm, string rolevel, int grpid)
        {
            try
            {
                List<ReOrderLevelReport_dt> obj = DapperHelper.QueryStoredProcedure<ReOrderLevelReport_dt>("sp_ReOrderLevelReport", new { firm, rolevel, grpid }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
