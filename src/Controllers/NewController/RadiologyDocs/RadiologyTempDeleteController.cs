/*
 * Handles POST requests to api/deleteReportTemplate by passing the bound model to the stored
 * procedure sp_DeleteReportTemplateBySn through DapperHelper.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.RadiologyDocs;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.RadiologyDocs
{
    public class RadiologyTempDeleteController : ApiController
    {
        [HttpPost]
        [Route("api/deleteReportTemplate")]
        public IHttpActionResult Post(RadiologyTempDelete.reportTemplateDelete_dt model)
        {
            try
            {

                DapperHelper.ExecuteStoredProcedure("sp_DeleteReportTemplateBySn", model);

                // Success returns an empty 200 response.
                return Ok();
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                // Any exception, including one from the stored procedure call, becomes a 500
                // response whose body has code false and the exception message in msg.
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { code = false, msg = err }));
            }
        }

}
}
