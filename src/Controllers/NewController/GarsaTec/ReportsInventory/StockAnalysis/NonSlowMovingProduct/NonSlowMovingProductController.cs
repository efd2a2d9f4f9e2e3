/*
 * Passes a date, firm, company code, limit and type from the query string to a stored procedure
 * and returns its rows for the non-slow-moving product report, or a 500 with the exception message
 * on failure.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.StockAnalysis.NonSlowMovingProduct
{
    public class NonSlowMovingProductController : ApiController
    {
        [HttpGet]
        [Route("api/NonSlowMovingProduct")]
        public IHttpActionResult Select(DateTime ddate, int firm, int compcode, int limit, string type)
        {
            try
            {
                // The controller applies no range or value rules to limit or type; the procedure
                // alone decides what they do.
                List<NonSlowMovingProduct_dt> obj = DapperHelper.QueryStoredProcedure<NonSlowMovingProduct_dt>("sp_NonSlowMovingProduct", new { ddate, firm, compcode, limit, type }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
