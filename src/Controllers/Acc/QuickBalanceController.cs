/*
 * Looks up the balance of one account for one firm through sp_QuickBalance. The result is a list
 * of rows, each carrying a single decimal balance. A failure returns a 500 with the exception
 * message.
 */
using Dapper;
using belmedor.api.Belmedor.Helpers;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Acc
{
    public class QuickBalanceController : ApiController
    {
        /// <summary>
        /// Dapper maps columns to this type by name, so the procedure's result column must be
        /// called balance.
        /// </summary>
        public class QuickBalance_dt
        {
            public decimal balance { get; set; }

        }

        // GET api/<controller>
        [HttpGet]
        [Route("api/QuickBalance/")]
        public IHttpActionResult Get( int ac_code, int firm)
        {

            try
            {
                // The rows come back as an array, so if the procedure returns no rows the caller
                // gets an empty array with status 200.
                var dt = DapperHelper.QueryStoredProcedure<QuickBalance_dt>("sp_QuickBalance", new
                {
                    ac_code=ac_code,
                    firm=firm
                }).ToList();

                return Ok(dt);
            }
            catch (Exception e)
            {
                string message = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, data = message }));
            }
        }

    }
}
