/*
 * Returns the stock balances that sp_StockBalanceAt reports for a firm, store, date and user,
 * mapped to StockBalance_dt and sent back as a JSON list without further processing.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewModels.GarsaTec;
using System;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorStock
{
    public class StockBalanceAtController : ApiController
    {
        
        [HttpGet]
        [Route("api/StockBalanceAt")]

        public IHttpActionResult Get(int firm, int store, DateTime init, int userid)
        {
            var StockBalanceAt = DapperHelper.QueryStoredProcedure<StockBalance_dt>("sp_StockBalanceAt", new { firm, store,init, userid }).ToList();

            return Ok(StockBalanceAt);
        }
    }
}
