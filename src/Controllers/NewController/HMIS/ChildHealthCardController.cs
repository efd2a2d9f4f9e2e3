/*
 * Exposes HTTP endpoints under api/HMIS for child health card records: the card itself,
 * management, vaccines, vaccine effects, intake information, nutrition and vaccine details. Each
 * action hands its input to exactly one named stored procedure through DapperHelper and returns
 * its result directly. POST actions take a model from the request body and return an empty 200 on
 * success. GET actions take a hospid and return rows mapped to the same model type that the
 * matching insert accepts. Every action wraps its single call in the same try/catch, so any
 * exception becomes a 500 response carrying success false and the exception text.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.HMIS.InfantAndChildHealth.ChildHealthcard;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using static Dapper.SqlMapper;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    /// <summary>
    /// The class has no fields, so nothing carries over from one request to the next, and no action
    /// here relies on another having run first.
    /// </summary>
    public class ChildHealthCardController : ApiController
    {
        /// <summary>
        /// The model is a complex type, so Web API binds it from the request body. A request with
        /// no body reaches the procedure call with a null model.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/ChildHealthCardInsert")]

        public IHttpActionResult Insert(ChildHealthCard_dt model)
        {
            try
            {
                // No return value is read from the helper. Success is reported whenever the call
                // completes without throwing, whatever the procedure itself did or did not change.
                DapperHelper.ExecuteStoredProcedure("sp_ChildHealthCardInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                // Only the exception text is kept. The type and stack trace are dropped, so the
                // caller sees just the message string.
                string message = ex.Message;
                // The anonymous object serializes as an object with success set to false and
                // message holding the exception text, sent with status 500 instead of the empty
                // 200.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }
        /// <summary>
        /// hospid is a simple type, so Web API reads it from the query string, as in
        /// api/HMIS/ChildHealthCardGet?hospid=5.
        /// </summary>
        [HttpGet]
        [Route("api/HMIS/ChildHealthCardGet")]

        public IHttpActionResult Get(int hospid)
        {
            try
            {
                // The anonymous object's property is named hospid, and that is the name the helper
                // receives for the filter value. ToList enumerates the result inside the try, so
                // any deferred row reading fails here and becomes the 500 response, not an error
                // during serialization.
                var expertZoneMsg = DapperHelper.QueryStoredProcedure<ChildHealthCard_dt>("sp_ChildHealthCardGet", new { hospid = hospid }).ToList();
                // An empty result still returns 200 with an empty JSON array, not a 404.
                return Ok(expertZoneMsg);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }



        //  ChildManagementInsert


        [HttpPost]
        [Route("api/HMIS/ChildManagementInsert")]

        public IHttpActionResult MgmtInsert(ChildManagement_dt model)
        {
            try
            {
                // This follows the same pattern as the card insert, but the model is
                // ChildManagement_dt and the procedure is sp_ChildManagementInsert. Editing either
                // string changes which procedure this route reaches.
                DapperHelper.ExecuteStoredProcedure("sp_ChildManagementInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        [HttpGet]
        [Route("api/HMIS/ChildManagementGet")]

        public IHttpActionResult MgmtGet(int hospid)
        {
            try
            {
                // The rows are read back as ChildManagement_dt, so any column the procedure
                // returns without a matching property on that type is not sent to the caller.
                var expertZoneMsg = DapperHelper.QueryStoredProcedure<ChildManagement_dt>("sp_ChildManagementGet", new { hospid = hospid }).ToList();
                return Ok(expertZoneMsg);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        //  ChildVaccineInsert

        [HttpPost]
        [Route("api/HMIS/ChildVaccineInsert")]

        public IHttpActionResult VaccineInsert(ChildVaccine_dt model)
        {
            try
            {
                // A vaccine record and a vaccine details record use different models and
                // procedures. Posting vaccine details here would bind into ChildVaccine_dt
                // instead.
                DapperHelper.ExecuteStoredProcedure("sp_ChildVaccineInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        [HttpGet]
        [Route("api/HMIS/ChildVaccineGet")]

        public IHttpActionResult vaccineGet(int hospid)
        {
            try
            {
                var expertZoneMsg = DapperHelper.QueryStoredProcedure<ChildVaccine_dt>("sp_ChildVaccineGet", new { hospid = hospid }).ToList();
                return Ok(expertZoneMsg);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        //  ChildVaccineEffectInsert

        [HttpPost]
        [Route("api/HMIS/ChildVaccineEffectInsert")]

        public IHttpActionResult ProblemInsert(ChildVaccineEffect_dt model)
        {
            try
            {
                // The method name differs from its route. Clients reach it only through the route
                // string in the attribute, so renaming the method leaves the URL unchanged.
                DapperHelper.ExecuteStoredProcedure("sp_ChildVaccineEffectInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        [HttpGet]
        [Route("api/HMIS/ChildVaccineEffectGet")]

        public IHttpActionResult vaccineProblemGet(int hospid)
        {
            try
            {
                // The list is built from ChildVaccineEffect_dt rows for the given hospid, using
                // the same filter shape as every other Get in this class.
                var expertZoneMsg = DapperHelper.QueryStoredProcedure<ChildVaccineEffect_dt>("sp_ChildVaccineEffectGet", new { hospid = hospid }).ToList();
                return Ok(expertZoneMsg);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        // ChildIntakeInfoInsert

        [HttpPost]
        [Route("api/HMIS/ChildIntakeInfoInsert")]

        public IHttpActionResult IntakeInsert(ChildIntakeInfo_dt model)
        {
            try
            {
                // There is no insert-or-update logic here. Posting the same intake twice calls the
                // insert procedure twice, and duplicate handling is left to
                // sp_ChildIntakeInfoInsert.
                DapperHelper.ExecuteStoredProcedure("sp_ChildIntakeInfoInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        /// <summary>
        /// This takes the same ChildIntakeInfo_dt as the insert, and only the route and procedure
        /// name separate the two. Whatever identifies the record to update must travel inside the
        /// model, since nothing else is passed.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/ChildIntakeInfoUpdate")]

        public IHttpActionResult IntakeUpdate(ChildIntakeInfo_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_ChildIntakeInfoUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }



        [HttpGet]
        [Route("api/HMIS/ChildIntakeInfoGet")]

        public IHttpActionResult IntakeGet(int hospid)
        {
            try
            {
                var expertZoneMsg = DapperHelper.QueryStoredProcedure<ChildIntakeInfo_dt>("sp_ChildIntakeInfoGet", new { hospid = hospid }).ToList();
                return Ok(expertZoneMsg);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        // ChildNutritionInsert
        [HttpPost]
        [Route("api/HMIS/ChildNutritionInsert")]

        public IHttpActionResult NutritionInsert(ChildNutrition_dt model)
        {
            try
            {
                // Nutrition data goes through the same single-call path. A null or partly filled
                // model is forwarded unchanged, because no validation runs before the call.
                DapperHelper.ExecuteStoredProcedure("sp_ChildNutritionInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }



        [HttpGet]
        [Route("api/HMIS/ChildNutritionGet")]

        public IHttpActionResult NutritionGet(int hospid)
        {
            try
            {
                var expertZoneMsg = DapperHelper.QueryStoredProcedure<ChildNutrition_dt>("sp_ChildNutritionGet", new { hospid = hospid }).ToList();
                return Ok(expertZoneMsg);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        //  ChildVaccineDetailsInsert


        [HttpPost]
        [Route("api/HMIS/ChildVaccineDetailsInsert")]

        public IHttpActionResult Insert(ChildVaccineDetails_dt model)
        {
            // This is a second Insert method, an overload taking ChildVaccineDetails_dt. Its
            // attribute route, not its name, is what selects it for ChildVaccineDetailsInsert.
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_ChildVaccineDetailsInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }


        [HttpPost]
        [Route("api/HMIS/ChildVaccineDetailsUpdate")]

        public IHttpActionResult Update(ChildVaccineDetails_dt model)
        {
            try
            {
                // As with intake, update uses the same model as insert. The record to change can
                // only be identified by values carried inside ChildVaccineDetails_dt.
                DapperHelper.ExecuteStoredProcedure("sp_ChildVaccineDetailsUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { success = false, message }));
            }
        }

        [HttpGet]
        [Route("api/HMIS/ChildVaccineDetailsGet")]

        public IHttpActionResult VaccineDatailsGet(int hospid)
        {
            try
            {
                // The details list for one hospid is returned whole. No paging or ordering is
                // applied here, so the order is whatever the procedure returns.
                var expertZoneMsg = DapperHelper.QueryStoredProcedure<ChildVaccineDetails_dt>("sp_ChildVaccineDetailsGet", new { hospid = hospid }).ToList();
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
