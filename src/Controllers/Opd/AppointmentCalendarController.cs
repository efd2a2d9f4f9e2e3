/*
 * Returns the calendar appointments for one service group at one hospital: the GET action passes
 * grpid and hospital_code to sp_CalendarServgroup and wraps the rows as inquiries beside success =
 * true.
 */
using System.Net.Http;
using System.Security.Claims;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.opd;

namespace belmedor.api.Belmedor.Controllers.Opd {
    public class AppointmentCalendarController : ApiController {
        [HttpGet]
        [Authorize(Roles = "khalti")]
        [Route("api/AppointmentCalendar/")]
        public IHttpActionResult Get(int grpid, int hospital_code) {
            var inquiries =  DapperHelper.QueryStoredProcedure<CalenarAppointment_dt>("sp_CalendarServgroup", new { @grpid = grpid, @hospital_code = hospital_code });
            return Ok(new {
                success = true,
                inquiries = inquiries
            });
        }

    }
}
