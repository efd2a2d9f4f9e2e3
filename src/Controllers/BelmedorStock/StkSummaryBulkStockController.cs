/*
 * Passes firm, company, date range, price, edited, division and tag filters to
 * sp_StkSummaryBulkStock and returns its rows as dynamic objects, so the JSON fields are whatever
 * columns the procedure yields.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.BelmedorStock
{
    public class StkSummaryBulkStockController : ApiController
    {
        [HttpGet]
        [Route("api/StkSummaryBulkStock")]

        public IHttpActionResult Get(int firm, int compcode,  DateTime init, DateTime final, int price,bool edited,int div_id, string tag="")
        {
            var Summary = DapperHelper.QueryStoredProcedure<dynamic>("sp_StkSummaryBulkStock", new { firm, compcode, init, final, price, edited, div_id, tag }).ToList();

            return Ok(Summary);
            
        }
    }
}
