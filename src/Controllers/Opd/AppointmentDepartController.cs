/*
 * Lists appointment service groups for a hospital by passing hospital_code to
 * sp_servgroupappointment and returning the rows as inquiries with success = true; access requires
 * the role named in Authorize.
 */
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.opd;

namespace belmedor.api.Belmedor.Controllers.Opd {
    public class AppointmentDepartController : ApiController {
        [HttpGet]
        [Authorize(Roles = "khalti")]
        [Route("api/AppointmentDepart/")]
        public IHttpActionResult Get(int hospital_code) {
            var inquiries = DapperHelper.QueryStoredProcedure<AppointmentDepart_dt>("sp_servgroupappointment", new { @hospital_code = hospital_code });
            return Ok(new {
                success = true,
                inquiries = inquiries
            });
        }
    }
}
