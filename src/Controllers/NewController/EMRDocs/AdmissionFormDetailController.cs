/*
 * Exposes HTTP endpoints for electronic medical record admission, examination, pain-scoring and
 * related clinical forms. Each action passes its input straight to one SQL Server stored procedure
 * through DapperHelper. Write actions either execute the procedure and answer 200 with no body, or
 * query it and return whatever rows it selects. Read actions wrap their query-string values
 * (ipdno, inv_no, admission_id and similar) in an anonymous parameter object and return the
 * resulting list. No state is kept between requests, and every action catches any exception and
 * reports its message in a 500 response shaped as { status = false, value = message }.
 */
using belmedor.api.Belmedor.Filters;
using belmedor.api.Belmedor.Helpers;
using belmedor.api.Belmedor.Models;
using belmedor.api.Belmedor.Models.NewEntities;
using belmedor.api.Belmedor.Models.NewModels;
using belmedor.api.Belmedor.Models.NewModels.EMRDocs;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.EMRDocs
{
    /// <summary>
    /// Every action carries its own Route attribute, so the URL comes from that string and not from
    /// the controller or method name. This is why two methods can both be named TempPost. Clients
    /// depend on the route strings, so renaming a method is harmless, but editing a route breaks
    /// callers.
    /// </summary>
    public class AdmissionFormDetailController : ApiController
    {
        /// <summary>
        /// Hands the posted EmrAdmissionForm_dt whole to sp_admissionRecord_InsertOrUpdate as its
        /// parameter object. The rows the procedure selects back are mapped onto the same type and
        /// returned. A procedure that selects nothing still yields a 200 with an empty array.
        /// </summary>
        [Route("api/AdmissionRecord/InsertOrUpdate")]
        [HttpPost]
        public IHttpActionResult Insert(EmrAdmissionForm_dt model)
        {
            // The try spans both the database call and the ToList, so failures while running the
            // procedure or reading its rows both reach the catch below.
            try
            {
                // ToList reads the full result set here, inside the try, so the list handed to Ok
                // is already complete and serialization never goes back to the database.
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_admissionRecord_InsertOrUpdate", model).ToList();
                // Ok wraps the list in a 200 response, and content negotiation picks the output
                // format.
                return Ok(data);
            }
            catch (Exception ex)
            {
                // Only the exception message is kept; the stack trace and inner exceptions are not
                // sent.
                var Content = ex.Message;
                // CreateResponse needs the Request property, which Web API sets for a routed call.
                // status = false lets clients tell this failure apart from an empty success list.
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }


        /// <summary>
        /// Both filters are optional: if they are omitted, ipdno is 0 and inv_no is an empty
        /// string. Those values reach sp_admissionRecord_Select unchanged, so the procedure sees 0
        /// and "" rather than NULL. For example, calling with only ipdno=15 sends ipdno 15 and
        /// inv_no "".
        /// </summary>
        [Route("api/AdmissionForm/Select")]
        [HttpGet]
        public IHttpActionResult GetRecord(int ipdno = 0, string inv_no = "")
        {
            try
            {
                // The anonymous type's property names become the parameter names sent to the
                // procedure. If either name is changed here, it must still match the procedure's
                // parameter.
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_admissionRecord_Select", new { ipdno = ipdno, inv_no = inv_no }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Executes sp_EmrAdmissionRecordsDetailInsert with the posted detail model. Nothing is
        /// read back, so success is a bare 200 and the caller gets no generated key or row count
        /// from this call.
        /// </summary>
        [Route("api/AdmissionRecord/InsertAdmissionRecordDetail")]
        [HttpPost]
        public IHttpActionResult InsertAdmissionRecordDetail(EmrAdmissionRecordsDetailInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmrAdmissionRecordsDetailInsert", model);
                // Reached only when the execute call threw nothing; Ok() with no argument sends
                // 200 with an empty body.
                return Ok();
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// admission_id has no default value, so the query string has to supply it for Web API to
        /// bind this action. The result uses the same EmrAdmissionRecordsDetailInsert_dt shape that
        /// the insert endpoint accepts.
        /// </summary>
        [Route("api/AdmissionRecord/GetAdmissionRecordDetail")]
        [HttpGet]
        public IHttpActionResult GetAdmissionRecordDetail(int admission_id)
        {
            try
            {
                List<EmrAdmissionRecordsDetailInsert_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionRecordsDetailInsert_dt>("sp_EmrAdmissionRecordsDetailSelect", new { admission_id = admission_id }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Filters detail rows by admission id, inpatient number and form type, with only inv_no
        /// optional. All four values go to sp_EmrAdmissionRecordsDetailGet exactly as bound from
        /// the query string.
        /// </summary>
        [Route("api/AdmissionRecord/GetAdmissionRecordDetails")]
        [HttpGet]
        public IHttpActionResult GetAdmissionRecordDetails(int admission_id, int ipdno, string form_type, string inv_no = "")
        {
            try
            {
                List<EmrAdmissionRecordsDetailInsert_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionRecordsDetailInsert_dt>("sp_EmrAdmissionRecordsDetailGet", new { admission_id = admission_id, ipdno = ipdno, form_type = form_type, inv_no = inv_no }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Returns the same detail row shape as the two actions above, keyed by ipdno and inv_no
        /// instead of admission_id, through sp_EmrAdmissionRecordsDetailSelectByIpdno. Here ipdno
        /// is required and inv_no defaults to "".
        /// </summary>
        [Route("api/AdmissionRecord/GetAdmissionRecordDetailsByIpdnoAndInvno")]
        [HttpGet]
        public IHttpActionResult SelectAdmissionRecordDetails(int ipdno, string inv_no = "")
        {
            try
            {
                List<EmrAdmissionRecordsDetailInsert_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionRecordsDetailInsert_dt>("sp_EmrAdmissionRecordsDetailSelectByIpdno", new { ipdno = ipdno, inv_no = inv_no }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// The update takes its own model type, EmrAdmissionRecordsDetailUpdate_dt, and is sent
        /// with POST. No row count is read back, so the response is 200 whether or not the
        /// procedure changed any row.
        /// </summary>
        [Route("api/AdmissionRecord/UpdateAdmissionRecordDetail")]
        [HttpPost]
        public IHttpActionResult UpdateAdmissionRecordDetail(EmrAdmissionRecordsDetailUpdate_dt model)
        {
            try
            {
                // Execute rather than query: any rows the procedure might select are not returned
                // to the caller.
                DapperHelper.ExecuteStoredProcedure("sp_UpdateAdmissionDetails", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// The delete is a POST carrying an EmrAdmissionRecordsDetailDelete_dt body. Its effect is
        /// not checked, so a request for a record that does not exist still gets 200 unless the
        /// procedure raises an error.
        /// </summary>
        [Route("api/AdmissionRecord/DeleteAdmissionRecordDetail")]
        [HttpPost]
        public IHttpActionResult DeleteAdmissionRecordDetail(EmrAdmissionRecordsDetailDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_DeleteAdmissionDetails", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Temp Admission Record Section
        /// </summary>
        [Route("api/EmrAdmissionForm/Insert")]
        [HttpPost]
        public IHttpActionResult TempPost(EmrAdmissionFormInsert_dt model)
        {
            // Runs sp_EmrAdmissionFormInsert with no result. This TempPost and the next one share
            // a name and differ only in parameter type and route, so each is reached only through
            // its own URL.
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmrAdmissionFormInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }


        /// <summary>
        /// Stores one temporary form detail row through sp_TempAdmissionFormDetailInsert, using the
        /// TempEmergencyFormDetailsInsert_dt model even though the route says admission.
        /// </summary>
        [Route("api/TempAdmissionFormDetail/Insert")]
        [HttpPost]
        public IHttpActionResult TempPost(TempEmergencyFormDetailsInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_TempAdmissionFormDetailInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// The whole EmergencyFormDetailsBulkInsert_dt goes to sp_TempAdmissionFormDetailBulkInsert
        /// as a single parameter object in one call. The controller gets one outcome for the batch,
        /// with no per-row result.
        /// </summary>
        [Route("api/AdmissionFormDetail/BulkInsert")]
        [HttpPost]
        public IHttpActionResult BulkPost(EmergencyFormDetailsBulkInsert_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_TempAdmissionFormDetailBulkInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Removes form details through sp_AdmissionFromDetailDelete, keyed by whatever
        /// EmergencyFormDetailsDelete_dt carries. As with the other deletes, 200 only means no
        /// exception was raised.
        /// </summary>
        [Route("api/AdmissionFormDetail/Delete")]
        [HttpPost]
        public IHttpActionResult Delete(EmergencyFormDetailsDelete_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_AdmissionFromDetailDelete", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// This is the first of many master inserts that take EmrAdmissionForm_dt and differ only
        /// in route and procedure, here sp_EmrClinicalProgressRecordInsert. Each returns the rows
        /// its procedure selects, so the response is a list even when one row is expected. Adding a
        /// new form type follows this same pattern.
        /// </summary>
        [Route("api/ClinicalProgress/Insert")]
        [HttpPost]
        public IHttpActionResult ClinicalNotesMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrClinicalProgressRecordInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Same master-insert pattern, sending the form to sp_EmrEmergencyRecordInsert. JSON fields
        /// missing from the body keep their C# default values when the model is bound.
        /// </summary>
        [Route("api/Emergency/Insert")]
        [HttpPost]
        public IHttpActionResult EmergencyMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrEmergencyRecordInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Evaluation records go through sp_EmrEvaluationRecordInsert. The selected rows come back
        /// typed as EmrAdmissionForm_dt, so columns without a matching property are not returned.
        /// </summary>
        [Route("api/EvaluationRecords/Insert")]
        [HttpPost]
        public IHttpActionResult EvaluationMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrEvaluationRecordInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// General nursing records use sp_EmrNursingRecordInsert, which is separate from the ICU
        /// nursing route further down even though the model is the same.
        /// </summary>
        [Route("api/Nursing/Insert")]
        [HttpPost]
        public IHttpActionResult NursingMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrNursingRecordInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// History records go to sp_EmrHistoryRecordInsert. Which columns are filled in the
        /// response depends entirely on what that procedure selects.
        /// </summary>
        [Route("api/History/Insert")]
        [HttpPost]
        public IHttpActionResult HistoryMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrHistoryRecordInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Anesthesia records are inserted through sp_EmrAnesthesiaInsert, with the same request
        /// and response types as the other master inserts.
        /// </summary>
        [Route("api/AnesthesiaRecord/Insert")]
        [HttpPost]
        public IHttpActionResult AnesthesiaMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrAnesthesiaInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Intake and output records use sp_EmrIntakeOutputInsert.
        /// </summary>
        [Route("api/IntakeOutput/Insert")]
        [HttpPost]
        public IHttpActionResult IntakeOutputMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrIntakeOutputInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Billing master rows are written through sp_EmrBillingInsert using the clinical form
        /// model, not a billing-specific type.
        /// </summary>
        [Route("api/Billing/Insert")]
        [HttpPost]
        public IHttpActionResult BillingMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrBillingInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Treatment records go through sp_EmrTreatmentInsert.
        /// </summary>
        [Route("api/Treatment/Insert")]
        [HttpPost]
        public IHttpActionResult TreatmentMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrTreatmentInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Operation records use sp_EmrOperationInsert.
        /// </summary>
        [Route("api/Operation/Insert")]
        [HttpPost]
        public IHttpActionResult OperationMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrOperationInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Histopathology records go to sp_EmrHistopathologyInsert.
        /// </summary>
        [Route("api/Histopathology/Insert")]
        [HttpPost]
        public IHttpActionResult HistopathologyMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrHistopathologyInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// The IPD route maps to sp_EmrIpdInsert.
        /// </summary>
        [Route("api/IPD/Insert")]
        [HttpPost]
        public IHttpActionResult IPDMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrIpdInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// The BSI route maps to sp_EmrBsiInsert.
        /// </summary>
        [Route("api/BSI/Insert")]
        [HttpPost]
        public IHttpActionResult BSIMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrBsiInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Checklist records use sp_EmrChecklistInsert.
        /// </summary>
        [Route("api/Checklist/Insert")]
        [HttpPost]
        public IHttpActionResult ChecklistnMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrChecklistInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Examination sheet master rows are written through sp_EmrExaminationSheetInsert. This is
        /// distinct from the emergency examination sheet procedures below.
        /// </summary>
        [Route("api/ExaminationSheet/Insert")]
        [HttpPost]
        public IHttpActionResult ExaminationSheetMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrExaminationSheetInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// This is the master-record insert for the emergency examination sheet: it takes the form
        /// model and returns rows. The detail insert at api/EmergencyExaminationSheet/Insert takes
        /// EmrExaminationSheet_dt and returns nothing.
        /// </summary>
        [Route("api/EmrEmergencyExaminationSheet/Insert")]
        [HttpPost]
        public IHttpActionResult MasterEmergencyExaminationInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrEmergencyExaminationSheetInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Reads the master emergency examination sheet rows written by the route above. Both
        /// filters are optional and default to 0 and "".
        /// </summary>
        [Route("api/EmrEmergencyExaminationSheet/Get")]
        [HttpGet]
        public IHttpActionResult MasterEmergencyExaminationGet(int ipdno = 0, string inv_no = "")
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrEmergencyExaminationSheetGet", new { ipdno=ipdno, inv_no=inv_no }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Stages a TempEmrExaminationSheet_dt through sp_TempEmergencyExaminationSheetInsert and
        /// returns no body.
        /// </summary>
        [Route("api/TempEmergencyExaminationSheet/Insert")]
        [HttpPost]
        public IHttpActionResult TempEmergencyExaminationInsert(TempEmrExaminationSheet_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_TempEmergencyExaminationSheetInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Writes examination sheet detail through sp_EmergencyExaminationSheetInsert. Any rows the
        /// procedure selects are discarded because it is executed, not queried.
        /// </summary>
        [Route("api/EmergencyExaminationSheet/Insert")]
        [HttpPost]
        public IHttpActionResult EmergencyExaminationInsert(EmrExaminationSheet_dt model)
        {
            try
            {
                DapperHelper.ExecuteStoredProcedure("sp_EmergencyExaminationSheetInsert", model);
                return Ok();
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// The result type, EmrExaminationSheetGet_dt, differs from the insert model
        /// EmrExaminationSheet_dt, so the columns returned are set by the procedure's select list.
        /// </summary>
        [Route("api/EmergencyExaminationSheet/Select")]
        [HttpGet]
        public IHttpActionResult EmergencyExaminationGet(int admission_id, int ipdno, string inv_no = "")
        {
            try
            {
                // new { admission_id, ipdno, inv_no } uses projection initializers, so each member
                // takes the method parameter's name. Renaming a parameter therefore also renames
                // the procedure parameter that is sent.
                List<EmrExaminationSheetGet_dt> data = DapperHelper.QueryStoredProcedure<EmrExaminationSheetGet_dt>("sp_EmergencyExaminationSheetSelect", new { admission_id, ipdno, inv_no }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Report rows for one admission, with a required admission_id, returned as
        /// EmrExaminationSheetReport_dt.
        /// </summary>
        [Route("api/EmrEmergencyExaminationSheetReport")]
        [HttpGet]
        public IHttpActionResult EmergencyExaminationReport(int admission_id)
        {
            try
            {
                List<EmrExaminationSheetReport_dt> data = DapperHelper.QueryStoredProcedure<EmrExaminationSheetReport_dt>("sp_EmrEmergencyExaminationSheetReport", new { admission_id = admission_id }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// init and final are required DateTime values bound from the query string and passed
        /// unchanged. Whether the range includes its end points is decided inside sp_PatientReport.
        /// A value that cannot be parsed as a date fails binding before this code runs.
        /// </summary>
        [Route("api/PatientReport")]
        [HttpGet]
        public IHttpActionResult PatientReport(DateTime init, DateTime final)
        {
            try
            {
                List<PatientReport_dt> data = DapperHelper.QueryStoredProcedure<PatientReport_dt>("sp_PatientReport", new { init = init, final = final }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Returns the same EmrExaminationSheetReport_dt shape as the report above, keyed by
        /// inpatient and invoice number instead of admission id.
        /// </summary>
        [Route("api/EmergencyExaminationSheetGetByTitle")]
        [HttpGet]
        public IHttpActionResult EmergencyExaminationSheetGetByTitle(int ipdno, string inv_no = "")
        {
            try
            {
                List<EmrExaminationSheetReport_dt> data = DapperHelper.QueryStoredProcedure<EmrExaminationSheetReport_dt>("sp_EmergencyExaminationSheetGetByTitle", new { ipdno = ipdno, inv_no= inv_no }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// New Templates
        /// </summary>
        [Route("api/DoctorsRound/Insert")]
        [HttpPost]
        public IHttpActionResult DoctorsRoundMasterInsert(EmrAdmissionForm_dt model)
        {
            // Doctors' round records follow the master-insert pattern through
            // sp_EmrDoctorsRoundInsert.
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrDoctorsRoundInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// ICU nursing has its own procedure, sp_EmrICUNursingRecordInsert, separate from general
        /// nursing, though the model is shared.
        /// </summary>
        [Route("api/ICUNursing/Insert")]
        [HttpPost]
        public IHttpActionResult IcuNursingInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrICUNursingRecordInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Consent forms are written through sp_EmrConsentFormRecordInsert.
        /// </summary>
        [Route("api/ConsentForm/Insert")]
        [HttpPost]
        public IHttpActionResult ConsentInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrConsentFormRecordInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Consultation notes go to sp_EmrConsultationNoteInsert.
        /// </summary>
        [Route("api/ConsultationNote/Insert")]
        [HttpPost]
        public IHttpActionResult ConsultationInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrConsultationNoteInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Creates the pain scoring chart master row through sp_EmrPainScoringChartInsert. The
        /// chart's data points go through the next route with a different model.
        /// </summary>
        [Route("api/PainScoringChart/Insert")]
        [HttpPost]
        public IHttpActionResult PainScoringChartInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrPainScoringChartInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// A POST that both writes, through sp_PainScoringChartInsert, and returns
        /// PainScoringChartDataGet_dt rows. That is the same shape PainScoringChartSelect returns,
        /// so the response can be used like a select result.
        /// </summary>
        [Route("api/PainScoringChartData")]
        [HttpPost]
        public IHttpActionResult PainScoringChartData(PainScoringChartDataInsert_dt model)
        {
            try
            {
                List<PainScoringChartDataGet_dt> data = DapperHelper.QueryStoredProcedure<PainScoringChartDataGet_dt>("sp_PainScoringChartInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Lists the pain chart data points for one admission; admission_id is required.
        /// </summary>
        [Route("api/PainScoringChartSelect")]
        [HttpGet]
        public IHttpActionResult PainScoringChartSelect(int admission_id)
        {
            try
            {
                List<PainScoringChartDataGet_dt> data = DapperHelper.QueryStoredProcedure<PainScoringChartDataGet_dt>("sp_PainScoringChartSelect", new { admission_id = admission_id }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Returns the pain chart master rows for an inpatient number, with inv_no optional. The
        /// generic method name matters only to C#, since clients reach it by its route.
        /// </summary>
        [Route("api/EmrPainScoringChartMasterSelect")]
        [HttpGet]
        public IHttpActionResult MasterSelect(int ipdno, string inv_no = "")
        {
            try
            {
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrPainScoringChartMasterSelect", new { ipdno = ipdno, inv_no = inv_no }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }


        /// <summary>
        /// Builds the pain scoring report rows from ipdno and inv_no as PainScoringChartReport_dt,
        /// a type separate from the data-point rows.
        /// </summary>
        [Route("api/PainScoringChartReport")]
        [HttpGet]
        public IHttpActionResult Report(int ipdno, string inv_no = "")
        {
            try
            {
                List<PainScoringChartReport_dt> data = DapperHelper.QueryStoredProcedure<PainScoringChartReport_dt>("sp_PainScoringChartReport", new { ipdno = ipdno, inv_no = inv_no }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Returns history rows for the given hospid through sp_EMRPatientHistoryByHospid. The
        /// method is just named Get; its route and HttpGet attribute fix the URL and verb.
        /// </summary>
        [Route("api/EMRPatientHistoryByHospid")]
        [HttpGet]
        public IHttpActionResult Get(int hospid)
        {
            try
            {
                List<EMRPatientHistoryByHospid_dt> data = DapperHelper.QueryStoredProcedure<EMRPatientHistoryByHospid_dt>("sp_EMRPatientHistoryByHospid", new { hospid = hospid }).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

        /// <summary>
        /// Encounter forms use the same master-insert pattern, sending the model to
        /// sp_EmrEncounterFormInsert and returning the selected rows as EmrAdmissionForm_dt.
        /// </summary>
        [Route("api/EncounterForm/Insert")]
        [HttpPost]
        public IHttpActionResult EncounterFormMasterInsert(EmrAdmissionForm_dt model)
        {
            try
            {
                // If the procedure selects no row, the caller gets an empty array with status 200,
                // not an error.
                List<EmrAdmissionForm_dt> data = DapperHelper.QueryStoredProcedure<EmrAdmissionForm_dt>("sp_EmrEncounterFormInsert", model).ToList();
                return Ok(data);
            }
            catch (Exception ex)
            {
                // As in every action here, only the exception message travels back, inside a 500
                // with status false.
                var Content = ex.Message;
                return ResponseMessage(this.Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, value = Content }));
            }
        }

    }
}
