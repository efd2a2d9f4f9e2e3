/*
 * Two GET endpoints that each forward one query-string value to a stored procedure and return the
 * resulting rows as a list. ad2bs binds a DateTime to sp_ad2bs, and bs2ad binds a raw string to
 * sp_bs2ad.
 */
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Web.Http;
using belmedor.api.Belmedor.Models.Function;
using System.Net.Http;

namespace belmedor.api.Belmedor.Controllers.Function
{
    public class DataConvertController : ApiController
    {
        [HttpGet]
        [Route("api/ad2bs/")]
        public IHttpActionResult ad2bs(DateTime ad_date)
        {

            var result = DapperHelper.QueryStoredProcedure<ad2bs_dt>("sp_ad2bs", new
            {
                ad_date
            }).ToList();
            return Ok(result);
        }

        [HttpGet]
        [Route("api/bs2ad/")]
        public IHttpActionResult bs2ad(string bs_date)
        {
            // The string is forwarded unparsed, so only the procedure checks its format; the rows
            // reuse the ad2bs_dt shape.
            var result = DapperHelper.QueryStoredProcedure<ad2bs_dt>("sp_bs2ad", new
            {
                bs_date
            }).ToList();
            return Ok(result);
        }

    }
}
