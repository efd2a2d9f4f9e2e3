/*
 * Returns the stock balance register for a date range, firm, company and division by calling a
 * stored procedure whose name differs from the route, and answers with its rows or a 500 with the
 * exception message.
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
    public class StockBalanceRegisterController : ApiController
    {
        [HttpGet]
        [Route("api/StockBalanceRegister")]
        public IHttpActionResult Select(DateTime init, DateTime final, int firm, int compcode, int div_id)
        {
            try
            {
                // init and final are the bounds of the range; whether they are inclusive is
                // decided in the procedure, not here.
                List<StockBalanceRegister_dt> obj = DapperHelper.QueryStoredProcedure<StockBalanceRegister_dt>("sp_StockReportBYTranIdReport", new { init, final, firm, compcode, div_id }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
