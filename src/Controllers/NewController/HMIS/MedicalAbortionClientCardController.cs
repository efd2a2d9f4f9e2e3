/*
 * Serves three record kinds for the medical abortion client card: AbortionDetails_dt,
 * MedicalAbortion_dt and Followup_dt. Each kind has a POST insert, a POST update and a
 * GET-by-hospid action. Each action makes exactly one DapperHelper stored-procedure call and holds
 * no state, so the controller imposes no order on calls. Insert and update for a kind share one
 * model type and differ only in the procedure name. Errors of any type end in a 500 whose
 * status-false JSON body carries the exception message.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.HMIS.MedicalAbortionClientCard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class MedicalAbortionClientCardController : ApiController
    {
        /// <summary>
        /// Success returns an empty 200, so a caller gets nothing the procedure produces, such as a
        /// new key, from this response.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/AbortionDetailsInsert")]
        public IHttpActionResult AbortionInsert(AbortionDetails_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<AbortionDetails_dt>("sp_AbortionDetailsInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }

        /// <summary>
        /// Takes the same model as insert and sends it to the update procedure, so whatever key
        /// selects the row must be set on the posted object.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/AbortionDetailsUpdate")]
        public IHttpActionResult AbortionUpdate(AbortionDetails_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<AbortionDetails_dt>("sp_AbortionDetailsUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }

        [HttpGet]
        [Route("api/HMIS/AbortionDetailsGet")]
        public IHttpActionResult Get(int hospid)
        {
            try
            {
                // A hospid with no rows gives 200 and an empty array, not 404.
                List<AbortionDetails_dt> ld = DapperHelper.QueryStoredProcedure<AbortionDetails_dt>("sp_AbortionDetailsGet", new { hospid = hospid }).ToList();

                return Ok(ld);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }

        /// <summary>
        /// MedicalAbortion_dt records use their own procedures but follow the same insert, update
        /// and read shape as the abortion details above.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/MedicalAbortionInsert")]
        public IHttpActionResult MedicalInsert(MedicalAbortion_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<MedicalAbortion_dt>("sp_MedicalAbortionInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }

        [HttpPost]
        [Route("api/HMIS/MedicalAbortionUpdate")]
        public IHttpActionResult MedicalUpdate(MedicalAbortion_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<MedicalAbortion_dt>("sp_MedicalAbortionUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }

        [HttpGet]
        [Route("api/HMIS/MedicalAbortionGet")]
        public IHttpActionResult MedicalGet(int hospid)
        {
            try
            {
                // Lists MedicalAbortion_dt records, with hospid bound from the query string as a
                // non-optional int.
                List<MedicalAbortion_dt> ld = DapperHelper.QueryStoredProcedure<MedicalAbortion_dt>("sp_MedicalAbortionGet", new { hospid = hospid }).ToList();

                return Ok(ld);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        /// <summary>
        /// Follow-up routes and procedures carry the Abortion prefix, but the action names drop it.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/AbortionFollowupInsert")]
        public IHttpActionResult FollowupInsert(Followup_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<Followup_dt>("sp_AbortionFollowupInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                // The catch relies on Request being set, which Web API does for routed calls, so a
                // test that invokes the action directly must assign one first.
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        /// <summary>
        /// Update posts the same Followup_dt shape as the insert, so the model must identify the
        /// existing follow-up.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/AbortionFollowupUpdate")]
        public IHttpActionResult FollowupUpdate(Followup_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<Followup_dt>("sp_AbortionFollowupUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        [HttpGet]
        [Route("api/HMIS/AbortionFollowupGet")]
        public IHttpActionResult FollowupGet(int hospid)
        {
            try
            {
                // ToList materializes the rows while still inside the try, which keeps read errors
                // in this catch.
                List<Followup_dt> ld = DapperHelper.QueryStoredProcedure<Followup_dt>("sp_AbortionFollowupGet", new { hospid = hospid }).ToList();

                return Ok(ld);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
    }
}
