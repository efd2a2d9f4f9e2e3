/*
 * Exposes one GET endpoint that runs sp_DistrictDetailSelect with a search text and returns its
 * rows mapped to DistrictDetailSelect_dt, answering HTTP 500 with the exception message on any
 * failure.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.BillingDocs;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.BillingDocs
{
    public class DisctrictDetailController : ApiController
    {
        [HttpGet]
        [Route("api/DistrictDetailSelect")]
        public IHttpActionResult Get(string search = "")
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<DistrictDetailSelect_dt>("sp_DistrictDetailSelect",
                   new { search });
                return Ok(result.ToList());
            }
            catch (Exception e)
            {
                var message =e.Message;
                // Uses the same success false plus message error body as the other controllers.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
    }
}
