/*
 * Returns the stock-below-limit report by passing seven integer filters from the query string
 * (account code, group, company, user, firm, an extra firm and branch) to one stored procedure,
 * then returning its rows as JSON or a 500 with the error message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.GarsaTec.ReportsInventory.StockAnalysis.StockBelowLimit
{
    public class StockBelowLimitController : ApiController
    {
        [HttpGet]
        [Route("api/StockkBelowReport")]
        public IHttpActionResult Select(int ac_code, int grpid, int compcode, int userid, int firm, int extra_firm, int branchcode)
        {
            try
            {
                // None of the seven integers has a default, so each must appear in the query
                // string for this action to be picked.
                List<StkBelowReport_dt> obj = DapperHelper.QueryStoredProcedure<StkBelowReport_dt>("sp_StkBelowReport", new { ac_code, grpid, compcode, userid, firm, extra_firm, branchcode }).ToList();
                return Ok(obj);
            }
            catch (Exception ex)
            { string err = ex.Message; return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, error = err })); }
        }
    }
}
