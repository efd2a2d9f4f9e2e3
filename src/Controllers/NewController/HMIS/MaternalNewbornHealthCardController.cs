/*
 * Groups the maternal and newborn health card endpoints for previous pregnancies, lab tests,
 * current pregnancy details, childbirth details and PNC details. Each has a POST that writes a
 * model and a GET that lists rows by hospid, and childbirth details also have an update. Every
 * action is independent and stateless: it passes its bound model, or an anonymous hospid object,
 * to one DapperHelper stored-procedure call and returns 200. There is no using for System.Net,
 * which is why HttpStatusCode is written fully qualified. Any exception is caught and answered
 * with a 500 whose JSON holds status false and the exception text.
 */
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models.NewModels.HMIS.MaternalNewbornHealthCard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.HMIS
{
    public class MaternalNewbornHealthCardController : ApiController
    {
        /// <summary>
        /// An empty request body leaves model null, and nothing here checks ModelState or null, so
        /// it is forwarded to DapperHelper unchanged.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/PrevPregDetailsInsert")]
        public IHttpActionResult PrevInsert(PrevPreg_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<PrevPreg_dt>("sp_PreviousPregnancyDetailsInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                // The exception text goes to the client as message, and the 500 body has the same
                // shape in every action of these HMIS controllers.
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        [HttpGet]
        [Route("api/HMIS/PrevPregDetailsGet")]
        public IHttpActionResult Get(int hospid)
        {
            try
            {
                // Returns every row the procedure yields for that hospid as a JSON array, which is
                // empty when nothing matches.
                List<PrevPreg_dt> ld = DapperHelper.QueryStoredProcedure<PrevPreg_dt>("sp_PreviousPregnancyDetailsGet", new { hospid = hospid }).ToList();

                return Ok(ld);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        /// <summary>
        /// Lab tests follow the same pattern of insert and list-by-hospid, each step with its own
        /// procedure.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/LabTestInsert")]
        public IHttpActionResult LabInsert(LabTest_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<LabTest_dt>("sp_LabTestInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        [HttpGet]
        [Route("api/HMIS/LabTestGet")]
        public IHttpActionResult LabGet(int hospid)
        {
            try
            {
                List<LabTest_dt> ld = DapperHelper.QueryStoredProcedure<LabTest_dt>("sp_LabTestGet", new { hospid = hospid }).ToList();

                return Ok(ld);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        [HttpPost]
        [Route("api/HMIS/PregnancyDetailsInsert")]
        public IHttpActionResult PregDetails(PregDetails_dt model)
        {
            try
            {
                // The whole PregDetails_dt object is handed over as the parameter argument.
                DapperHelper.ExecuteStoredProcedure<PregDetails_dt>("sp_PregnancyDetailsInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }

        /// <summary>
        /// Reading pregnancy details mirrors the other GETs: one hospid parameter, and the full
        /// list is returned.
        /// </summary>
        [HttpGet]
        [Route("api/HMIS/PregnancyDetailsGet")]
        public IHttpActionResult PregGet(int hospid)
        {
            try
            {
                List<PregDetails_dt> ld = DapperHelper.QueryStoredProcedure<PregDetails_dt>("sp_PregnancyDetailsGet", new { hospid = hospid }).ToList();

                return Ok(ld);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        /// <summary>
        /// The insert route is spelled ChildbirthDetailsInsert and the update route
        /// ChildBirthDetailsUpdate; clients must use these exact paths, though ASP.NET route
        /// matching ignores case.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/ChildbirthDetailsInsert")]
        public IHttpActionResult ChildBirthDetails(ChildBirthDetails_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<ChildBirthDetails_dt>("sp_ChildbirthDetailsInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        /// <summary>
        /// Sends the same ChildBirthDetails_dt shape as insert to a separate procedure, so the row
        /// to change can only be identified by fields inside the model.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/ChildBirthDetailsUpdate")]
        public IHttpActionResult ChildBirthDetailsUpdate(ChildBirthDetails_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<ChildBirthDetails_dt>("sp_ChildBirthDetailsUpdate", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        [HttpGet]
        [Route("api/HMIS/ChildbirthDetailsGet")]
        public IHttpActionResult ChilBirthGet(int hospid)
        {
            try
            {
                // Reads through the lower-case-b procedure name, which matches the insert rather
                // than sp_ChildBirthDetailsUpdate. SQL Server name resolution is usually
                // case-insensitive, but that depends on collation.
                List<ChildBirthDetails_dt> ld = DapperHelper.QueryStoredProcedure<ChildBirthDetails_dt>("sp_ChildbirthDetailsGet", new { hospid = hospid }).ToList();

                return Ok(ld);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        /// <summary>
        /// PNC details have insert and read actions, and the read filters by hospid like the
        /// others.
        /// </summary>
        [HttpPost]
        [Route("api/HMIS/PNCDetailsInsert")]
        public IHttpActionResult PNCDetails(PNCDetails_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure<PNCDetails_dt>("sp_PNCDetailsInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
        [HttpGet]
        [Route("api/HMIS/PNCDetailsGet")]
        public IHttpActionResult PNCGet(int hospid)
        {
            try
            {
                // ToList pulls all rows before leaving the try block, so any error while
                // enumerating still lands in the catch below.
                List<PNCDetails_dt> ld = DapperHelper.QueryStoredProcedure<PNCDetails_dt>("sp_PNCDetailsGet", new { hospid = hospid }).ToList();

                return Ok(ld);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                return ResponseMessage(Request.CreateResponse(System.Net.HttpStatusCode.InternalServerError, new { status = false, message = message }));
            }
        }
    }
}
