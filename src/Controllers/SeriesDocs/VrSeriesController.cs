/*
 * Fetches vr series rows for the given sn from a stored procedure and returns them as a list. A
 * failure in the query or mapping becomes a 500 response carrying status false and the exception
 * message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.SeriesDocs;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.SeriesDocs
{
    public class VrSeriesController : ApiController
    {
        [HttpGet]
        [Route("api/VrSeries")]
        public IHttpActionResult Get(int sn)
        {
            try
            {
                var query = DapperHelper.QueryStoredProcedure<VrSeriesSelect_dt>("sp_vrSeriesSelect", new { sn = sn }).ToList();
                return Ok(query);
            }
            catch (Exception ex)
            {
                // This is the same error body shape as JbookController's, so clients can handle
                // failures from both routes alike.
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, msg = msg }));
            }
        }

       
    }
}
