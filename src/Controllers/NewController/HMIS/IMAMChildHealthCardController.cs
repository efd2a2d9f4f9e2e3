/*
 * Serves IMAM child admission records and vaccine and discharge records through five routes under
 * api/HMIS. Each route maps to exactly one stored procedure called through DapperHelper. POST
 * routes bind a model from the body and return an empty 200 once the call completes. GET routes
 * take hospid from the query string and return the matching rows as a JSON array. Any exception
 * becomes a 500 response with success false and the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.IMAMChildHealthCard;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using static System.Net.WebRequestMethods;



namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class IMAMChildHealthCardController : ApiController
    {
        [HttpPost]
        [Route("api/HMIS/IMAMChildAdmissionInsert")]
        public IHttpActionResult Insert(ChildAdmission_dt model)
        {
            try
            {
                // The route says IMAMChildAdmissionInsert but the procedure is sp_ImamChildInsert.
                // A maintainer tracing the database side must search for the procedure name, not
                // the route.
                DapperHelper.ExecuteStoredProcedure("sp_ImamChildInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        [HttpGet]
        [Route("api/HMIS/IMAMChildAdmissionGet")]
        public IHttpActionResult Get(int hospid)
        {
            try
            {
                // Rows come back as ChildAdmission_dt for the given hospid. An empty result is a
                // 200 with an empty array.
                var expertZoneMsg = DapperHelper.QueryStoredProcedure<ChildAdmission_dt>("sp_ImamChildGet", new { hospid = hospid }).ToList();
                return Ok(expertZoneMsg);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        // ChildVaccineandDischargeInsert
        [HttpPost]
        [Route("api/HMIS/ChildVaccineandDischargeInsert")]
        public IHttpActionResult VaccineInsert(ChildVaccineDischarge_dt model)
        {
            try
            {
                // The route names vaccine and discharge, while the procedure is
                // sp_ImamChildDetailsInsert. Both routes of this pair share the
                // ChildVaccineDischarge_dt model.
                DapperHelper.ExecuteStoredProcedure("sp_ImamChildDetailsInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        [HttpPost]
        [Route("api/HMIS/ChildVaccineandDischargeUpdate")]
        public IHttpActionResult VaccineUpdate(ChildVaccineDischarge_dt model)
        {
            try
            {
                // The update receives the same model as the insert. The row to change must be
                // identified by values inside that model.
                DapperHelper.ExecuteStoredProcedure("sp_ImamChildDetailsUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        [HttpGet]
        [Route("api/HMIS/ChildVaccineandDischargeGet")]
        public IHttpActionResult vaccineGet(int hospid)
        {
            try
            {
                var expertZoneMsg = DapperHelper.QueryStoredProcedure<ChildVaccineDischarge_dt>("sp_ImamChildDetailsGet", new { hospid = hospid }).ToList();
                return Ok(expertZoneMsg);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }



    }
}
