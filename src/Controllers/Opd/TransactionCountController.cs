/*
 * Returns report counts for a date range. The procedure's rows, mapped to AllReportCount_dt, are
 * wrapped in an anonymous object, so the response body has a single TransactionCount array.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class TransactionCountController : ApiController
    {
        [HttpGet]
        [Route("api/TransactionCount")]
        public IHttpActionResult Get(DateTime init, DateTime final)
        {
            var Query = DapperHelper.QueryStoredProcedure<AllReportCount_dt>(@"sp_AllReportCount", new { init_date = init, final_date = final }).ToList();
            var OBJ = new { TransactionCount = Query };

            return Ok(OBJ);

        }
    }
}
