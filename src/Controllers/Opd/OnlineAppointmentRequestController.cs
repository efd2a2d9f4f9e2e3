/*
 * Handles telemedicine appointment requests through their lifecycle: lookups by user or id,
 * creation with notices, update, confirmation, finish, follow-up and a seat list for a slot. Each
 * action passes its arguments or whole model to one stored procedure, where the model's properties
 * become the procedure's parameters. Creation and confirmation insert or change the row first,
 * then re-read it through the by-id procedure. The notices are built from that stored row, which
 * carries joined fields such as the doctor's email and the referer name.
 */
using Dapper;
using belmedor.api.Belmedor.Controllers.Function;
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.opd;
using System;
using System.Linq;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Opd
{
    public class OnlineAppointmentRequestController : ApiController
    {
        /// <summary>
        /// Both userid and refid come from the query string on this fixed route, so it stays apart
        /// from the {id} route below.
        /// </summary>
        [HttpGet, Route("api/OnlineAppointmentRequest/users/")]
        public IHttpActionResult GetById(int userid, int refid)
        {
            var list = Helpers.DapperHelper.QueryStoredProcedure<OnlineAppointmentRequestList>("sp_online_appointment_requestByUserId", new { userid, refid });
            return Ok(list);
        }

        [HttpGet, Route("api/OnlineAppointmentRequest/users/{id}")]
        public IHttpActionResult Get(int id)
        {
            var list = Helpers.DapperHelper.QueryStoredProcedure<OnlineAppointmentRequestList>("sp_online_appointment_requestById", new { id });
            return Ok(list);
        }

        /// <summary>
        /// Creates a request, then notifies: an email to the doctor, the same email to the office,
        /// and, when configured, an SMS. The insert procedure must return at least one row, because
        /// the first row's sn is used as the new request's id.
        /// </summary>
        [HttpPost]
        public IHttpActionResult Post(OnlineAppointmentRequest model)
        {
            var _data = Helpers.DapperHelper.QueryStoredProcedure<OnlineAppointmentRequestList>("sp_online_appointment_requestInsert", model);
            // The row is read again by id so the notice can use joined details the insert result
            // may lack, such as doctor_email and referer.
            var obj = Helpers.DapperHelper.QueryStoredProcedure<OnlineAppointmentRequestList>("sp_online_appointment_requestById", new { id = _data.FirstOrDefault().sn }).FirstOrDefault();
            var pname = obj.fullname;
            Models.Function.SendEmail send = new Models.Function.SendEmail();
            send.to = obj.doctor_email;
            send.displayname = obj.referer;
            send.subject = obj.fullname + ": Telemedicine Request";

            // Each true flag adds a fixed label with a trailing comma. For example, fever and
            // cough set and nothing else gives "Fever,Cough,". The trailing comma is kept in the
            // email.
            var symptoms = obj.fever ? "Fever," : "";
            symptoms += obj.cough ? "Cough," : "";
            symptoms += obj.breath ? "Breath," : "";
            symptoms += obj.tiredness ? "Tiredness," : "";
            symptoms += obj.sore_throat ? "Sorethroat," : "";
            symptoms += obj.bodyache ? "Bodyache," : "";
            symptoms += obj.chest_pain ? "Chestpain," : "";
            symptoms += obj.diarrhea ? "Diarrhea," : "";
            symptoms += obj.high_bp ? "High BP," : "";
            symptoms += obj.diabeties ? "Diabetes," : "";
            symptoms += obj.copd ? "Asthma," : "";
            symptoms += obj.cancer ? "Cancer," : "";
            symptoms += obj.heart ? "Cardio diseases," : "";
            symptoms += obj.transplant ? "Recent Transplant," : "";
            symptoms += obj.recent_travel ? "Recent Foreign Travel," : "";
            symptoms += obj.covid ? "Exposed to Covid patient," : "";

            send.body = "<b>Telemedicine Request</b><br /><b>Patient Detail:</b><br /> \n\r\n" + Environment.NewLine +
               "Name: " + obj.fullname + " <br /> \r\n" + Environment.NewLine +
               "Address: " + obj.address + "<br /> \r\n" + Environment.NewLine +
               "Mobile: " + obj.mobile + "<br /> \r\n" + Environment.NewLine +
               "Message: " + obj.remarks + "<br /> \r\n" + Environment.NewLine +
               "Symptoms: " + symptoms + "<br /> \r\n" + Environment.NewLine +
               "<br /> \r\n" + Environment.NewLine +
               "Doctor: " + obj.referer + "<br /> \r\n" + Environment.NewLine +
               "Appointment Date/Time: " + obj.request_appointment_date.ToShortDateString() + " / " + obj.request_appointment_time + "<br /> \r\n" + Environment.NewLine +
               "Communication Medium/Id: " + obj.communication_medium + " / " + obj.communication_medium_id + "<br /> \r\n" + Environment.NewLine;
            // Neither email send here is wrapped in a try. A send error ends the request with an
            // exception even though the row is already inserted.
            EmailSendFunction.EmailSend(send);

            // The same message object is reused, so the office gets the doctor's subject, body and
            // display name. Only the recipient changes.
            send.to = ConfigSettings.Current.office_emailaddress;
            EmailSendFunction.EmailSend(send);
            // The string compare is exact and case-sensitive, so only "YES" turns on the SMS. The
            // text goes to the stored telephone field, and any send error is swallowed.
            if (ConfigSettings.Current.DOCTOR_CONFIRM == "YES")
            {
                string refsms = "Dear " + obj.referer + ", Patient " + pname + " has request for telemedicine service at " + obj.request_appointment_date.ToString("MMM dd") + " / " + obj.request_appointment_time + ", Thank You " + ConfigSettings.Current.SmsFirmName;
                string firm = ConfigSettings.Current.SmsFirmName;
                SMS s = new SMS();
                SMS_dto x = new SMS_dto();
                x.to = obj.telephone;
                x.text = refsms;
                try
                {
                    s.SMSSend(x);
                }
                catch
                {
                }
            }


            // Returns the insert procedure's rows, not the re-read record.
            return Ok(_data);
        }

        [HttpPost, Route("api/OnlineAppointmentRequest/Update")]
        public IHttpActionResult Update(OnlineAppointmentRequestUpdate model)
        {
            Helpers.DapperHelper.ExecuteStoredProcedure("sp_online_appointment_requestUpdate", model);
            return Ok();
        }
        /// <summary>
        /// Confirms a request, then tells the patient by email and SMS. Both sends swallow errors,
        /// so the confirmation stands whatever happens to the notices.
        /// </summary>
        [HttpPost, Route("api/OnlineAppointmentRequest/UpdateConfirmUpdate/")]
        public IHttpActionResult ConfirmUpdate(Appointment_RequestConfirm model)
        {
            Helpers.DapperHelper.ExecuteStoredProcedure("sp_online_appointment_requestConfirm", model);
            // The row is re-read by model.sn after the confirm procedure runs, so its contact
            // fields reflect the stored record.
            var obj = Helpers.DapperHelper.QueryStoredProcedure<OnlineAppointmentRequestList>("sp_online_appointment_requestById", new { id = model.sn }).FirstOrDefault();
            Models.Function.SendEmail send = new Models.Function.SendEmail();
            send.to = obj.email;
            send.displayname = "Lorlalor";
            send.subject = obj.fullname + ": Telemedicine Request Approved ";
            // Remarks, date and time in the email come from the posted model, not from the stored
            // row.
            send.body = "<b>Telemedicine Request Approved</b><br /><b>Patient Detail:</b><br /> \n\r\n" + Environment.NewLine +
               "Name: " + obj.fullname + " <br /> \r\n" + Environment.NewLine +
               "Address: " + obj.address + "<br /> \r\n" + Environment.NewLine +
               "Mobile: " + obj.mobile + "<br /> \r\n" + Environment.NewLine +
               "Message: " + model.remarks + "<br /> \r\n" + Environment.NewLine +
               "Appointment Date/Time: " + model.appointment_date.ToShortDateString() + " / " + model.appointment_time + "<br /> \r\n" + Environment.NewLine;
            try { EmailSendFunction.EmailSend(send); } catch { }

            string firm = ConfigSettings.Current.SmsFirmName;
            string smsphone = obj.mobile;
            // The date comes from the posted model, but the time comes from the re-read row. The
            // firm name is appended straight after the period, with no space.
            string smsStr = "Patient: " + obj.fullname + "'s appointment for Telemedicine has been confirmed on " + model.appointment_date.ToShortDateString() + " at " + obj.appointment_time + "." + firm;
            SMS s = new SMS();
            SMS_dto x = new SMS_dto();
            x.to = smsphone;
            x.text = smsStr;
            try
            {
                s.SMSSend(x);
            }
            catch
            {

            }
            return Ok();
        }
        [HttpPost, Route("api/OnlineAppointmentRequest/FinishUpdate/")]
        public IHttpActionResult FinishUpdate(Appointment_RequestConfirm model)
        {
            // Only the request's sn is sent, under the parameter name id.
            Helpers.DapperHelper.ExecuteStoredProcedure("sp_online_appointment_requestFinishUpdate", new { id = model.sn });
            return Ok();
        }
        [HttpGet, Route("api/OnlineAppointmentRequest/SeatList/")]
        public IHttpActionResult SeatList(DateTime ddate, int refid, string time)
        {
            // Date, referer and time slot are all read from the query string.
            var item = Helpers.DapperHelper.QueryStoredProcedure<RequestSeats>("sp_RequestAppointmentSeats", new { ddate, refid, time }).ToList();
            return Ok(item);
        }

        [HttpPost, Route("api/OnlineAppointmentRequest/FollowupUpdate/")]
        public IHttpActionResult FollowupUpdate(follwoup_dt model)
        {
            Helpers.DapperHelper.ExecuteStoredProcedure("sp_online_appointment_requestFollowupUpdate", model);
            return Ok();
        }
    }
}
