/*
 * Stores a prescription for an online appointment request. Only callers in the admin or doctor
 * role may post, and the whole model is passed to the procedure as its parameters.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class Online_Appointment_Request_PresecriptionController : ApiController
    {
        [HttpPost]
        [Route("api/Online_Appointment_Request_Presecription")]
        [Authorize(Roles = "admin, doctor")]
        public IHttpActionResult ChangePassword(OnlinePrescription_dto model)
        {
            DapperHelper.ExecuteStoredProcedure("sp_online_appointment_request_presecription", model);
            return Ok();
        }
    }
}
