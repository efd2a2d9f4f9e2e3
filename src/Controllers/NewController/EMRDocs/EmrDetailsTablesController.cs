/*
 * Passes detail records for many EMR document types straight to stored procedures over HTTP, in
 * three groups: inserts and deletes that bind a posted body, and selects that take an admission id
 * from the query string. Each record type has one endpoint in each group. Each endpoint calls the
 * procedure named "sp_" plus its route after "api/", so api/NursingRecordsDetailsSelect runs
 * sp_NursingRecordsDetailsSelect. No state is shared between calls and no call order is enforced.
 * Every action turns any exception into a 500 response holding Success false and the exception
 * message, while success returns a plain 200 with no wrapper.
 */
using System.Web.Http;

using System.Net;
using System.Net.Http;
using System.Linq;
using belmedor.api.Belmedor.Models.NewModels.EMRDocs;
using belmedor.api.Belmedor.Helpers;

namespace belmedor.api.Belmedor.Controllers.NewController.EMRDocs
{
    /// <summary>
    /// The controller has no fields, and Web API builds a fresh instance for each request, so
    /// nothing carries over between calls. Every action reads only its own argument and the current
    /// Request. Because of this, the actions can be reordered or removed one at a time without
    /// affecting the others.
    /// </summary>
    public class EmrDetailsTablesController : ApiController
    {
        #region Save EMRDocs Details

        /// <summary>
        /// Handles POST api/TreatmentRecordsDetailsInsert. Web API binds the request body to
        /// EmrDetailsInsert_dt, the same model type every insert endpoint here uses, so a property
        /// added to or removed from it changes what all the insert procedures receive.
        /// </summary>
        [HttpPost]
        [Route("api/TreatmentRecordsDetailsInsert")]
        public IHttpActionResult TreatmentRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            // The try covers only the procedure call and the Ok result, so whatever the helper
            // throws lands in the catch below instead of escaping as an unhandled-exception
            // response.
            try
            {
                // The bound model goes to the procedure as is. Nothing here checks ModelState or
                // tests for null, so the outcome of an empty body or missing fields is decided by
                // the helper and the procedure.
                DapperHelper.ExecuteStoredProcedure("sp_TreatmentRecordsDetailsInsert", model);
                // Ok() with no argument answers 200 with an empty body. An insert therefore
                // returns no new key and no row count to the caller.
                return Ok();
            }
            catch (System.Exception ex)
            {
                // Only the message text is kept. The exception type, stack trace and inner
                // exceptions do not reach the response.
                var message = ex.Message;
                // Request.CreateResponse, the System.Net.Http extension, runs content negotiation
                // on the anonymous object, so the configured formatters shape Success false plus
                // Message. Success paths carry no Success flag, so clients must branch on the
                // status code rather than on that field.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Operation record insert. The flow matches the treatment insert; only the route and
        /// sp_OperationRecordsDetailsInsert differ, so renaming one string without the other breaks
        /// the pairing between URL and procedure.
        /// </summary>
        [HttpPost]
        [Route("api/OperationRecordsDetailsInsert")]
        public IHttpActionResult OperationRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_OperationRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Nursing record insert via sp_NursingRecordsDetailsInsert. The IcuNursing endpoint below
        /// is a separate route and procedure, not a mode of this one, even though both take the
        /// same body type.
        /// </summary>
        [HttpPost]
        [Route("api/NursingRecordsDetailsInsert")]
        public IHttpActionResult NursingRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_NursingRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// IcuNursing insert. The body is shaped exactly like the plain nursing insert, so only the
        /// URL the client picks decides which procedure, and so which records, receive the data.
        /// </summary>
        [HttpPost]
        [Route("api/IcuNursingRecordsDetailsInsert")]
        public IHttpActionResult IcuNursingRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_IcuNursingRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Intakeoutput insert. Web API matches the route case-insensitively, but the procedure
        /// name is passed exactly as written, lowercase "output" included.
        /// </summary>
        [HttpPost]
        [Route("api/IntakeoutputRecordsDetailsInsert")]
        public IHttpActionResult IntakeoutputRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_IntakeoutputRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// History record insert. Posting the same body twice calls the procedure twice; nothing at
        /// this level spots a repeat, so whether a second row appears is up to
        /// sp_HistoryRecordsDetailsInsert.
        /// </summary>
        [HttpPost]
        [Route("api/HistoryRecordsDetailsInsert")]
        public IHttpActionResult HistoryRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_HistoryRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Histopathology record insert. Its route and procedure share the "Histo" prefix with the
        /// history endpoint above, so check that any edit to one name does not touch the other.
        /// </summary>
        [HttpPost]
        [Route("api/HistopathologyRecordsDetailsInsert")]
        public IHttpActionResult HistopathologyRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_HistopathologyRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Evaluation record insert, mapped one to one onto sp_EvaluationRecordsDetailsInsert with
        /// the posted model as its only argument.
        /// </summary>
        [HttpPost]
        [Route("api/EvaluationRecordsDetailsInsert")]
        public IHttpActionResult EvaluationRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EvaluationRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Encounter form insert. Unlike most routes here, this name has "Form" in place of
        /// "Records", and the procedure name follows the same wording:
        /// sp_EncounterFormDetailsInsert.
        /// </summary>
        [HttpPost]
        [Route("api/EncounterFormDetailsInsert")]
        public IHttpActionResult EncounterFormDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EncounterFormDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Emergency record insert. A failure inside sp_EmergencyRecordsDetailsInsert comes back to
        /// the client as a 500 whose Message is the raised error's text.
        /// </summary>
        [HttpPost]
        [Route("api/EmergencyRecordsDetailsInsert")]
        public IHttpActionResult EmergencyRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmergencyRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// DoctorsRound insert. The route has no "Records" segment, and neither does the procedure
        /// name, sp_DoctorsRoundDetailsInsert.
        /// </summary>
        [HttpPost]
        [Route("api/DoctorsRoundDetailsInsert")]
        public IHttpActionResult DoctorsRoundDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DoctorsRoundDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// ConsultationNote insert. Like DoctorsRound and EncounterForm, its names use a single
        /// noun in place of "Records".
        /// </summary>
        [HttpPost]
        [Route("api/ConsultationNoteDetailsInsert")]
        public IHttpActionResult ConsultationNoteDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_ConsultationNoteDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// ConsentFormRecords insert. This name has both "Form" and "Records", so the procedure is
        /// sp_ConsentFormRecordsDetailsInsert, not sp_ConsentFormDetailsInsert.
        /// </summary>
        [HttpPost]
        [Route("api/ConsentFormRecordsDetailsInsert")]
        public IHttpActionResult ConsentFormRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_ConsentFormRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Clinicalprogress insert, written with a lowercase "p" in both the route and the
        /// procedure string.
        /// </summary>
        [HttpPost]
        [Route("api/ClinicalprogressRecordsDetailsInsert")]
        public IHttpActionResult ClinicalprogressRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_ClinicalprogressRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Checklist record insert. The controller returns 200 only after the helper call finishes
        /// without throwing, so a 200 means the procedure call itself raised no exception.
        /// </summary>
        [HttpPost]
        [Route("api/ChecklistRecordsDetailsInsert")]
        public IHttpActionResult ChecklistRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_ChecklistRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Bsi record insert, passing the bound EmrDetailsInsert_dt to sp_BsiRecordsDetailsInsert
        /// with no other argument.
        /// </summary>
        [HttpPost]
        [Route("api/BsiRecordsDetailsInsert")]
        public IHttpActionResult BsiRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_BsiRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Anesthesia record insert, the last of the insert group; its delete and select
        /// counterparts sit in the regions below.
        /// </summary>
        [HttpPost]
        [Route("api/AnesthesiaRecordsDetailsInsert")]
        public IHttpActionResult AnesthesiaRecordsDetailsInsert(EmrDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_AnesthesiaRecordsDetailsInsert", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }
        #endregion

        #region Delete EMRDocs Details

        /// <summary>
        /// Handles POST api/EncounterFormDetailsDelete. Deletes here use POST, not the DELETE verb,
        /// and bind the body to EmrDetailsDelete_dt, a different type from the insert model, so
        /// what selects rows for removal is only what that type carries.
        /// </summary>
        [HttpPost]
        [Route("api/EncounterFormDetailsDelete")]
        public IHttpActionResult EncounterFormDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                // Any value the helper returns is not read, so the response is 200 whether the
                // procedure removed one row, several or none.
                DapperHelper.ExecuteStoredProcedure("sp_EncounterFormDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// ConsultationNote delete via sp_ConsultationNoteDetailsDelete. Clients that send DELETE
        /// instead of POST will not reach this action.
        /// </summary>
        [HttpPost]
        [Route("api/ConsultationNoteDetailsDelete")]
        public IHttpActionResult ConsultationNoteDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_ConsultationNoteDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// ConsentFormRecords delete. The region lists its endpoints in a different order from the
        /// insert region, so find a counterpart by its name, not by its position.
        /// </summary>
        [HttpPost]
        [Route("api/ConsentFormRecordsDetailsDelete")]
        public IHttpActionResult ConsentFormRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_ConsentFormRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }
        
        /// <summary>
        /// IcuNursing delete, separate from the nursing delete further down. The shared
        /// EmrDetailsDelete_dt type does not say which kind of record is meant; the route does.
        /// </summary>
        [HttpPost]
        [Route("api/IcuNursingRecordsDetailsDelete")]
        public IHttpActionResult IcuNursingRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_IcuNursingRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// DoctorsRound delete. The posted body goes to sp_DoctorsRoundDetailsDelete unchanged,
        /// with no lookup or existence check first.
        /// </summary>
        [HttpPost]
        [Route("api/DoctorsRoundDetailsDelete")]
        public IHttpActionResult DoctorsRoundDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DoctorsRoundDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Checklist record delete. A repeated post simply runs the procedure again, and the
        /// response is 200 both times unless the procedure throws.
        /// </summary>
        [HttpPost]
        [Route("api/ChecklistRecordsDetailsDelete")]
        public IHttpActionResult ChecklistRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_ChecklistRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Bsi record delete, paired by name with the Bsi insert and select endpoints.
        /// </summary>
        [HttpPost]
        [Route("api/BsiRecordsDetailsDelete")]
        public IHttpActionResult BsiRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_BsiRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Histopathology record delete through sp_HistopathologyRecordsDetailsDelete.
        /// </summary>
        [HttpPost]
        [Route("api/HistopathologyRecordsDetailsDelete")]
        public IHttpActionResult HistopathologyRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_HistopathologyRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }
        
        /// <summary>
        /// Operation record delete. Errors follow the same path as the inserts: 500 with Success
        /// false and the message text.
        /// </summary>
        [HttpPost]
        [Route("api/OperationRecordsDetailsDelete")]
        public IHttpActionResult OperationRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_OperationRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Treatment record delete, the counterpart of the first insert in this controller.
        /// </summary>
        [HttpPost]
        [Route("api/TreatmentRecordsDetailsDelete")]
        public IHttpActionResult TreatmentRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_TreatmentRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Intakeoutput delete. The procedure string again keeps the lowercase "output" spelling
        /// used by the insert and select names.
        /// </summary>
        [HttpPost]
        [Route("api/IntakeoutputRecordsDetailsDelete")]
        public IHttpActionResult IntakeoutputRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_IntakeoutputRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Anesthesia record delete via sp_AnesthesiaRecordsDetailsDelete.
        /// </summary>
        [HttpPost]
        [Route("api/AnesthesiaRecordsDetailsDelete")]
        public IHttpActionResult AnesthesiaRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_AnesthesiaRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }
        
        /// <summary>
        /// History record delete. Check the route name against the Histopathology delete above,
        /// since the two differ only after "Histo".
        /// </summary>
        [HttpPost]
        [Route("api/HistoryRecordsDetailsDelete")]
        public IHttpActionResult HistoryRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_HistoryRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Nursing record delete, distinct from the IcuNursing delete earlier in this region.
        /// </summary>
        [HttpPost]
        [Route("api/NursingRecordsDetailsDelete")]
        public IHttpActionResult NursingRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_NursingRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Evaluation record delete, with the body bound to EmrDetailsDelete_dt and handed on as
        /// is.
        /// </summary>
        [HttpPost]
        [Route("api/EvaluationRecordsDetailsDelete")]
        public IHttpActionResult EvaluationRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EvaluationRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Emergency record delete through sp_EmergencyRecordsDetailsDelete.
        /// </summary>
        [HttpPost]
        [Route("api/EmergencyRecordsDetailsDelete")]
        public IHttpActionResult EmergencyRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmergencyRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Clinicalprogress delete, the last delete endpoint; it keeps the lowercase "p" spelling.
        /// </summary>
        [HttpPost]
        [Route("api/ClinicalprogressRecordsDetailsDelete")]
        public IHttpActionResult ClinicalprogressRecordsDetailsDelete(EmrDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_ClinicalprogressRecordsDetailsDelete", model);
                return Ok();
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }
        #endregion

        #region Select EMRDocs Details
        /// <summary>
        /// Handles GET api/EncounterFormDetailsSelect. Web API binds the simple string admission_id
        /// from the query string, so GET api/EncounterFormDetailsSelect?admission_id=A17 runs
        /// sp_EncounterFormDetailsSelect with admission_id "A17".
        /// </summary>
        [HttpGet]
        [Route("api/EncounterFormDetailsSelect")]
        public IHttpActionResult EncounterFormDetailsSelect(string admission_id)
        {
            try
            {
                // The anonymous object's property takes its name from the parameter, so the helper
                // receives a value named admission_id; renaming the action parameter changes both
                // the query key and that name. ToList reads all rows inside the try, so an error
                // raised while reading rows, should the helper return a deferred sequence, still
                // reaches the catch.
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_EncounterFormDetailsSelect", new { admission_id }).ToList();
                // Ok(result) serializes the list of EmrDetailsSelect_dt rows with 200. When the
                // procedure yields no rows, the client gets an empty list, not a 404.
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// ConsultationNote select. Every select endpoint maps its rows onto the same
        /// EmrDetailsSelect_dt type, so a column renamed in one procedure's output affects only the
        /// property it maps to, for that endpoint alone.
        /// </summary>
        [HttpGet]
        [Route("api/ConsultationNoteDetailsSelect")]
        public IHttpActionResult ConsultationNoteDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_ConsultationNoteDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// ConsentFormRecords select, filtered by the single admission_id value passed to
        /// sp_ConsentFormRecordsDetailsSelect.
        /// </summary>
        [HttpGet]
        [Route("api/ConsentFormRecordsDetailsSelect")]
        public IHttpActionResult ConsentFormRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_ConsentFormRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// IcuNursing select. It returns only what its own procedure yields; nursing rows come from
        /// the separate nursing select below.
        /// </summary>
        [HttpGet]
        [Route("api/IcuNursingRecordsDetailsSelect")]
        public IHttpActionResult IcuNursingRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_IcuNursingRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// DoctorsRound select. The rows come back in whatever order sp_DoctorsRoundDetailsSelect
        /// produces, since nothing here sorts them.
        /// </summary>
        [HttpGet]
        [Route("api/DoctorsRoundDetailsSelect")]
        public IHttpActionResult DoctorsRoundDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_DoctorsRoundDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Checklist record select. No paging is applied, so the response holds every row the
        /// procedure returns for the admission.
        /// </summary>
        [HttpGet]
        [Route("api/ChecklistRecordsDetailsSelect")]
        public IHttpActionResult ChecklistRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_ChecklistRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Bsi record select through sp_BsiRecordsDetailsSelect with admission_id as its only
        /// parameter.
        /// </summary>
        [HttpGet]
        [Route("api/BsiRecordsDetailsSelect")]
        public IHttpActionResult BsiRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_BsiRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Histopathology record select, reading rows into EmrDetailsSelect_dt before responding.
        /// </summary>
        [HttpGet]
        [Route("api/HistopathologyRecordsDetailsSelect")]
        public IHttpActionResult HistopathologyRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_HistopathologyRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }
        /// <summary>
        /// Operation record select. A failure during the query or while reading rows produces the
        /// same 500 body as the insert and delete endpoints.
        /// </summary>
        [HttpGet]
        [Route("api/OperationRecordsDetailsSelect")]
        public IHttpActionResult OperationRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_OperationRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Treatment record select, completing the treatment insert, delete and select trio.
        /// </summary>
        [HttpGet]
        [Route("api/TreatmentRecordsDetailsSelect")]
        public IHttpActionResult TreatmentRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_TreatmentRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Intakeoutput select, calling sp_IntakeoutputRecordsDetailsSelect with the admission id
        /// taken from the URL.
        /// </summary>
        [HttpGet]
        [Route("api/IntakeoutputRecordsDetailsSelect")]
        public IHttpActionResult IntakeoutputRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_IntakeoutputRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Anesthesia record select. The admission_id string is passed on unchanged, with no
        /// trimming or format check.
        /// </summary>
        [HttpGet]
        [Route("api/AnesthesiaRecordsDetailsSelect")]
        public IHttpActionResult AnesthesiaRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_AnesthesiaRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }
        /// <summary>
        /// History record select via sp_HistoryRecordsDetailsSelect.
        /// </summary>
        [HttpGet]
        [Route("api/HistoryRecordsDetailsSelect")]
        public IHttpActionResult HistoryRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_HistoryRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Nursing record select, kept separate from the IcuNursing select even though both return
        /// the same row type.
        /// </summary>
        [HttpGet]
        [Route("api/NursingRecordsDetailsSelect")]
        public IHttpActionResult NursingRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_NursingRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Evaluation record select, returning the materialized list from
        /// sp_EvaluationRecordsDetailsSelect.
        /// </summary>
        [HttpGet]
        [Route("api/EvaluationRecordsDetailsSelect")]
        public IHttpActionResult EvaluationRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_EvaluationRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Emergency record select for the given admission_id.
        /// </summary>
        [HttpGet]
        [Route("api/EmergencyRecordsDetailsSelect")]
        public IHttpActionResult EmergencyRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_EmergencyRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }

        /// <summary>
        /// Clinicalprogress select, the last endpoint in the controller. Its procedure string uses
        /// the same lowercase "p" spelling as its insert and delete counterparts.
        /// </summary>
        [HttpGet]
        [Route("api/ClinicalprogressRecordsDetailsSelect")]
        public IHttpActionResult ClinicalprogressRecordsDetailsSelect(string admission_id)
        {
            try
            {
                var result = DapperHelper.QueryStoredProcedure<EmrDetailsSelect_dt>("sp_ClinicalprogressRecordsDetailsSelect", new { admission_id }).ToList();
                return Ok(result);
            }
            catch (System.Exception ex)
            {
                // As elsewhere, only ex.Message is returned. A select that fails therefore gives
                // the client a 500 whose body has no rows at all.
                var message = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Message = message }));
            }
        }
        #endregion
    }
}
