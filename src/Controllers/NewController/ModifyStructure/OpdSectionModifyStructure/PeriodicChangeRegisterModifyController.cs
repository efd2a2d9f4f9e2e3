/*
 * Exposes a GET endpoint that runs PeriodicChangeRegisterModify's DropProc and then
 * PeriodicChangeRegisterSelect. It returns 200 when both finish, or a 500 response with the
 * exception message if either call throws.
 */
using belmedor.api.Belmedor.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class PeriodicChangeRegisterModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/PeriodicChangeRegisterModify")]
        public IHttpActionResult Get()
        {
            try
            {
                PeriodicChangeRegisterModify md = new PeriodicChangeRegisterModify();
                md.DropProc();
                md.PeriodicChangeRegisterSelect();

                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // The body wraps false and the message text, and nothing already run is rolled
                // back.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new Message<bool, string>(false, err)));
            }

        }
    }
}
