/*
 * Records online appointments and lists them. The two POST actions are identical: each passes the
 * bound OnlineAppointment to sp_online_appointmentInsert, copies seven fields of the first
 * returned row into a fresh OnlineAppointmentList, and returns it inside appointment_data. Errors,
 * including a missing row, come back as a 500 with success = false and the message. The two GET
 * actions call the same select procedure with no parameters and no role check.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.eSewa;
using belmedor.api.Belmedor.Models.opd;
using System.Linq;

namespace belmedor.api.Belmedor.Controllers.Opd {
    public class OnlineAppointmentController : ApiController {
        [HttpPost]
        [Authorize(Roles = "khalti")]
        [Route("api/OnlineAppointment")]
        public IHttpActionResult Post(OnlineAppointment model) {
            appointment_data apdto = new appointment_data();
            try {
                // ToList then FirstOrDefault keeps the first row. If the insert returns none,
                // value is null, and the next access to value.sn throws a NullReferenceException,
                // which the catch reports.
                var value = DapperHelper.QueryStoredProcedure<OnlineAppointmentList>("sp_online_appointmentInsert", model).ToList().FirstOrDefault();
                var sn = value.sn;
                // Only sn, hospital_code, pname, refid, amount, trace_id and success are copied;
                // any other property of the returned row keeps its default in the response.
                var user = new OnlineAppointmentList();
                user.sn = value.sn;
                user.hospital_code = value.hospital_code;
                user.pname = value.pname;
                user.refid = value.refid;
                user.amount = value.amount;
                user.trace_id = value.trace_id;
                user.success = value.success;
                apdto.appointment = user;
                return Ok(apdto);
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
        [HttpPost]
        [Authorize(Roles = "khalti")]
        [Route("api/OnlineAppointmentNew")]
        public IHttpActionResult OnlineAppointmentNew(OnlineAppointment model) {
            appointment_data apdto = new appointment_data();
            try {
                // Same steps as Post under a separate route, with the same role requirement.
                var value = DapperHelper.QueryStoredProcedure<OnlineAppointmentList>("sp_online_appointmentInsert", model).ToList().FirstOrDefault();
                var sn = value.sn;
                var user = new OnlineAppointmentList();
                user.sn = value.sn;
                user.hospital_code = value.hospital_code;
                user.pname = value.pname;
                user.refid = value.refid;
                user.amount = value.amount;
                user.trace_id = value.trace_id;
                user.success = value.success;
                apdto.appointment = user;
                return Ok(apdto);
            } catch (Exception e) {
                var err = e.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new {
                    success = false,
                    Message = err
                }));
            }
        }
        [HttpGet]
        [Route("api/OnlineAppointment")]
        public IHttpActionResult Get() {
            var list = DapperHelper.QueryStoredProcedure<OnlineAppointment>("sp_online_appointmentWebSelect", null);
            return Ok(list);
        }
        [HttpGet]
        [Route("api/OnlineAppointment/ByDate")]
        public IHttpActionResult ByDate() {
            // Takes no date and passes no parameters, so it returns what Get returns.
            var list = DapperHelper.QueryStoredProcedure<OnlineAppointment>("sp_online_appointmentWebSelect", null);
            return Ok(list);
        }
    }
}
