/*
 * Exposes GET api/FreeGoodAnalysisGet, which sends a date range, firm and compcode to
 * sp_FreeGoodAnalysis and returns the rows as FreeGoodAnalysis_dt objects.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.StockAnalysis.FreeGoodAnalysis
{
    public class FreeGoodAnalysisController : ApiController
    {
        [HttpGet]
        [Route("api/FreeGoodAnalysisGet")]
        public IHttpActionResult Select(DateTime init, DateTime final, int firm, int compcode)
        {
            try
            {
                // The parameter names init, final, firm and compcode must match the procedure's
                // parameters, because Dapper binds them by the anonymous object's property names.
                var res = DapperHelper.QueryStoredProcedure<FreeGoodAnalysis_dt>("sp_FreeGoodAnalysis", new { init, final, firm, compcode }).ToList();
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
