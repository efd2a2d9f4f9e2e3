/*
 * Writes health service cards and lists them per hospital through two stored procedures. The POST
 * action named Delete posts a card to the insert procedure, and the GET action returns the cards
 * found for a hospid. Any exception becomes a 500 with a JSON body of success false and the
 * exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.HMIS.HealthServiceCard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class HealthServiceCardController : ApiController
    {
        [HttpPost]
        [Route("api/HMIS/HealthCardInsert")]
        public IHttpActionResult Delete(HealthCard_dt model)
        {
            try
            {
                // This route only runs the insert procedure with the posted card. Nothing is
                // removed despite the action name.
                DapperHelper.ExecuteStoredProcedure("sp_HealthServiceCardInsert", model);
               
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
        [HttpGet]
        [Route("api/HMIS/HealthCardSelectByHospid")]
        public IHttpActionResult GetMasterPatient(int hospid)
        {
            try
            {
                // The rows come back as HealthCard_dt, the same type that is posted, so reads and
                // writes share one shape.
                IEnumerable<HealthCard_dt> ds = DapperHelper.QueryStoredProcedure<HealthCard_dt>("sp_HealthServiceCardGet", new { hospid });
                // Materialising inside the try keeps errors from reading rows within the catch.
                var response = ds.ToList();
                return Ok(response);

            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));

            }
        }
    }
}
