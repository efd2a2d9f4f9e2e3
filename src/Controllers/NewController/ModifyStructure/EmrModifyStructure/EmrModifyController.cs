/*
 * Offers two GET endpoints over the EMR models. EmrAll works through three objects in turn,
 * EmrModify, DynamicFormsModify and EmrRecordModify, and calls DropProc first on each one. It
 * repeats, call for call, the sequences of the Emr action below and of the DynamicForms and
 * EmrRecord routes in the sibling controllers. Emr runs only the EmrModify part. The calls run one
 * after another, and the first exception ends the request with a 500, so later calls never run.
 */
using belmedor.api.Belmedor.Models.NewModels.EmrModifyStructure;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.EmrModifyStructure
{
    public class EmrModifyController : ApiController
    {
        /// <summary>
        /// The three blocks copy the other actions' call lists instead of invoking those actions,
        /// so a change made to one sequence does not reach the others.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Emr/All")]
        public IHttpActionResult EmrAll()
        {
            try
            {
                EmrModify em = new EmrModify();
                // On each of the three objects in this action, DropProc comes before any other
                // call on that object.
                em.DropProc();
                em.AdmissionInsertOrUpdate();
                em.AdmissionSelect();
                em.AdmissionDetailsInsert();
                em.AdmissionDetailsSelect();
                em.AdmissionDetailsSelectByIpdno();
                em.AdmissionRecordsDetailGet();
                em.AdmissionDetailsUpdate();
                em.AdmissionDelete();
                em.EMRPatientHistoryByHospid();

                // This block runs only after the whole EmrModify block has returned, so a throw
                // there skips this block and everything below it.
                DynamicFormsModify dm = new DynamicFormsModify();
                dm.DropProc();
                dm.DynamicFormsInsertOrUpdate();
                dm.DynamicFormsGet();
                dm.DynamicFormsDelete();
                dm.DynamicFormGroupInsert();
                dm.DynamicFormGroupGet();
                dm.DynamicFormGroupDelete();
                dm.DischargeSheetNote();

                // This is the largest block, and it falls into two groups: first the creation and
                // alteration calls, then the remaining calls from DynamicMasterRecordSelect on.
                EmrRecordModify emrs = new EmrRecordModify();
                emrs.DropProc();
                // Most Create calls are followed at once by the Alter calls for the same records.
                // For example, DynamicFormsCreate is followed by AlterDynamicForms and
                // AlterDynamicFormsWidth, so each such Alter runs only after its Create has
                // returned.
                emrs.DynamicFormsCreate();
                emrs.AlterDynamicForms();
                emrs.AlterDynamicFormsWidth();
                emrs.DynamicFormGroupsCreate();
                emrs.AdmissionRecordCreate();
                emrs.AlterAdmissionRecords();
                emrs.AdmissionRecordDetailsCreate();
                emrs.AlterAdmissionRecordsDetail();
                emrs.ClinicalProgressCreate();
                emrs.AlterEmrClinicalProgressRecords();
                emrs.EmergencyRecordCreate();
                emrs.AlterEmrEmergencyRecords();
                emrs.EvaluationRecordCreate();
                emrs.AlterEmrEvaluationRecords();
                emrs.NursingRecordCreate();
                emrs.AlterEmrNursingRecords();
                emrs.HistoryRecordCreate();
                emrs.AlterEmrHistoryRecords();
                emrs.AnesthesiaRecordCreate();
                emrs.AlterEmrAnesthesiaRecords();
                emrs.IntakeOutputRecordCreate();
                emrs.AlterEmrIntakeOutputRecords();
                emrs.BillingRecordCreate();
                emrs.AlterEmrBillingRecords();
                emrs.TreatmentRecordCreate();
                emrs.AlterEmrTreatmentRecords();
                emrs.OperationRecordCreate();
                emrs.AlterEmrOperationRecords();
                emrs.HistopathologyRecordCreate();
                emrs.AlterEmrHistopathologyRecords();
                emrs.IpdRecordCreate();
                emrs.AlterEmrIpdRecords();
                emrs.BsiRecordCreate();
                emrs.AlterEmrBsiRecords();
                emrs.ChecklistRecordCreate();
                emrs.AlterEmrChecklistRecords();
                emrs.ExaminationSheetRecordCreate();
                emrs.AlterEmrExaminationSheetRecords();
                emrs.EmergencyExaminationSheetRecordCreate();
                emrs.AlterEmrEmergencyExaminationSheets();
                emrs.TempEmergencyExaminationSheetRecordCreate();
                emrs.AlterTempEmergencyExaminationSheetRecord();
                // The main emergency examination sheet gets five calls back to back: its record
                // Create, the record Alter, AlterMainEmergencyExaminationSheet,
                // MainEmergencyExaminationSheetAlter and then the Rename.
                emrs.MainEmergencyExaminationSheetRecordCreate();
                emrs.AlterMainEmergencyExaminationSheetRecord();
                emrs.AlterMainEmergencyExaminationSheet();
                emrs.MainEmergencyExaminationSheetAlter();
                emrs.RenameMainEmergencyExaminationSheet();
                emrs.EmrDoctorsRoundCreate();
                emrs.AlterEmrDoctorsRound();
                emrs.ICUNursingCreate();
                emrs.ConsentFormCreate();
                emrs.ConsultationNoteCreate();
                emrs.PainScoringChartCreate();
                emrs.PainScoringChartDataCreate();
                emrs.EncounterFormCreate();

                // The second group starts only after every creation and alteration call above has
                // returned.
                emrs.DynamicMasterRecordSelect();
                emrs.EmrClinicalProgressRecordInsert();
                emrs.EmrEmergencyRecordInsert();
                emrs.EmrEvaluationRecordInsert();
                emrs.EmrNursingRecordInsert();
                emrs.EmrHistoryRecordInsert();
                emrs.EmrAnesthesiaInsert();
                emrs.EmrIntakeOutputInsert();
                emrs.EmrBillingInsert();
                emrs.EmrTreatmentInsert();
                emrs.EmrOperationInsert();
                emrs.EmrHistopathologyInsert();
                emrs.EmrBsiInsert();
                emrs.EmrChecklistInsert();
                emrs.EmrExaminationSheetInsert();
                emrs.EmrEmergencyExaminationSheetInsert();
                emrs.EmrEmergencyExaminationSheetGet();
                emrs.TempEmrExaminationSheetInsert();
                emrs.MainEmrExaminationSheetInsert();
                emrs.EmrExaminationSheetGet();
                emrs.EmrEmergencyExaminationSheetReport();
                emrs.EmergencyExaminationSheetGetByTitle();
                emrs.PatientReport();
                emrs.DoctorsRound();
                emrs.ICUNursing();
                emrs.ConsentForm();
                emrs.ConsultationNote();
                emrs.PainScoringChart();
                emrs.PainScoringChartMasterSelect();
                emrs.PainScoringChartData();
                emrs.PainScoringChartSelect();
                emrs.PainScoringChartReport();
                emrs.EncounterForm();
                // This is reached only if every call in all three blocks returned, and the 200 has
                // no body.
                return Ok();
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the client, inside a 500 JSON body with
                // status false, and calls made before the failure are not rolled back here.
                string errorMessage = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = errorMessage }));
            }
        }

        /// <summary>
        /// This route runs just the EmrModify sequence, the same ten calls that open EmrAll.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Emr")]
        public IHttpActionResult Emr()
        {
            try
            {
                EmrModify em = new EmrModify();
                em.DropProc();
                em.AdmissionInsertOrUpdate();
                em.AdmissionSelect();
                em.AdmissionDetailsInsert();
                em.AdmissionDetailsSelect();
                em.AdmissionDetailsSelectByIpdno();
                em.AdmissionRecordsDetailGet();
                em.AdmissionDetailsUpdate();
                em.AdmissionDelete();
                em.EMRPatientHistoryByHospid();


                return Ok();
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                // The error shape matches EmrAll: a 500 with status false and the exception
                // message.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { status = false, message = errorMessage }));
            }
        }
    }
}
