/*
 * Offers one GET endpoint that runs a fixed list of calls on a single new EmrRecordModify. The
 * list starts with DropProc, then the creation and alteration calls, then the remaining calls from
 * DynamicMasterRecordSelect to EncounterForm. It matches the third block of
 * EmrModifyController.EmrAll call for call. The calls run strictly in order, and the first
 * exception ends the request with a 500, so any later calls are never made.
 */
using belmedor.api.Belmedor.Models.NewModels.EmrModifyStructure;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.EmrModifyStructure
{
    public class EmrRecordModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/EmrRecord")]
        public IHttpActionResult EmrRecordModify()
        {
            try
            {
                // One object serves the whole request, and a new one is made each time this action
                // runs.
                EmrRecordModify em = new EmrRecordModify();
                // This call comes ahead of every other call on the object.
                em.DropProc();
                // Each Alter that has a matching Create sits right after it, as with
                // ClinicalProgressCreate followed by AlterEmrClinicalProgressRecords, so any
                // reordering should keep every Alter below its Create.
                em.DynamicFormsCreate();
                em.AlterDynamicForms();
                em.AlterDynamicFormsWidth();
                em.DynamicFormGroupsCreate();
                em.AdmissionRecordCreate();
                em.AlterAdmissionRecords();
                em.AdmissionRecordDetailsCreate();
                em.AlterAdmissionRecordsDetail();
                em.ClinicalProgressCreate();
                em.AlterEmrClinicalProgressRecords();
                em.EmergencyRecordCreate();
                em.AlterEmrEmergencyRecords();
                em.EvaluationRecordCreate();
                em.AlterEmrEvaluationRecords();
                em.NursingRecordCreate();
                em.AlterEmrNursingRecords();
                em.HistoryRecordCreate();
                em.AlterEmrHistoryRecords();
                em.AnesthesiaRecordCreate();
                em.AlterEmrAnesthesiaRecords();
                em.IntakeOutputRecordCreate();
                em.AlterEmrIntakeOutputRecords();
                em.BillingRecordCreate();
                em.AlterEmrBillingRecords();
                em.TreatmentRecordCreate();
                em.AlterEmrTreatmentRecords();
                em.OperationRecordCreate();
                em.AlterEmrOperationRecords();
                em.HistopathologyRecordCreate();
                em.AlterEmrHistopathologyRecords();
                em.IpdRecordCreate();
                em.AlterEmrIpdRecords();
                em.BsiRecordCreate();
                em.AlterEmrBsiRecords();
                em.ChecklistRecordCreate();
                em.AlterEmrChecklistRecords();
                em.ExaminationSheetRecordCreate();
                em.AlterEmrExaminationSheetRecords();
                em.EmergencyExaminationSheetRecordCreate();
                em.AlterEmrEmergencyExaminationSheets();
                em.TempEmergencyExaminationSheetRecordCreate();
                em.AlterTempEmergencyExaminationSheetRecord();
                // The main emergency examination sheet gets five calls in a row: its record
                // Create, two Alters, MainEmergencyExaminationSheetAlter and a Rename.
                em.MainEmergencyExaminationSheetRecordCreate();
                em.AlterMainEmergencyExaminationSheetRecord();
                em.AlterMainEmergencyExaminationSheet();
                em.MainEmergencyExaminationSheetAlter();
                em.RenameMainEmergencyExaminationSheet();
                em.EmrDoctorsRoundCreate();
                em.AlterEmrDoctorsRound();
                // From ICUNursingCreate to EncounterFormCreate, the Create calls have no Alter
                // partner.
                em.ICUNursingCreate();
                em.ConsentFormCreate();
                em.ConsultationNoteCreate();
                em.PainScoringChartCreate();
                em.PainScoringChartDataCreate();
                em.EncounterFormCreate();

                // The second group starts only once every creation and alteration call above has
                // returned.
                em.DynamicMasterRecordSelect();
                em.EmrClinicalProgressRecordInsert();
                em.EmrEmergencyRecordInsert();
                em.EmrEvaluationRecordInsert();
                em.EmrNursingRecordInsert();
                em.EmrHistoryRecordInsert();
                em.EmrAnesthesiaInsert();
                em.EmrIntakeOutputInsert();
                em.EmrBillingInsert();
                em.EmrTreatmentInsert();
                em.EmrOperationInsert();
                em.EmrHistopathologyInsert();
                em.EmrBsiInsert();
                em.EmrChecklistInsert();
                em.EmrExaminationSheetInsert();
                em.EmrEmergencyExaminationSheetInsert();
                em.EmrEmergencyExaminationSheetGet();
                em.TempEmrExaminationSheetInsert();
                em.MainEmrExaminationSheetInsert();
                em.EmrExaminationSheetGet();
                em.EmrEmergencyExaminationSheetReport();
                em.EmergencyExaminationSheetGetByTitle();
                em.PatientReport();
                em.DoctorsRound();
                em.ICUNursing();
                em.ConsentForm();
                em.ConsultationNote();
                // The pain scoring chart calls come after both PainScoringChartCreate and
                // PainScoringChartDataCreate from the first group.
                em.PainScoringChart();
                em.PainScoringChartMasterSelect();
                em.PainScoringChartData();
                em.PainScoringChartSelect();
                em.PainScoringChartReport();
                em.EncounterForm();
                // This is reached only if every call returned, and it gives a 200 with no body.
                return Ok();
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                // Failures come back as a 500 with status false and the message, and work done by
                // earlier calls is not undone by this method.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = errorMessage }));
            }
        }
    }
}
