/*
 * Exposes one GET endpoint that runs the database modify steps for the whole OPD section in a
 * single request. The groups cover advance clear, OPD billing, general billing, advance and change
 * reports, due clearing, doctor appointments, OPD registration, periodic change register, bill and
 * receipt printing, insurance registration and prescriptions. Each group creates its own modify
 * object and calls its DropProc first, except the advance-clear group. Groups run one after
 * another, and an exception that escapes any step ends the request with a 500 response, skipping
 * every later group.
 */
using belmedor.api.Belmedor.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure
{
    public class OpdSectionModifyController : ApiController
    {
        [HttpGet]
        [Route("api/ModifyStructure/OPD/All")]
        public IHttpActionResult Get()
        {
            // No transaction wraps these calls here, so groups completed before a failure stay
            // applied. Rerunning the endpoint repeats every step from the beginning.
            try
            {
                // advance clear

                AdvanceClearModify advanceClear = new AdvanceClearModify();
                // The table alter steps come first, ahead of the view and procedure drops and the
                // recreation.
                advanceClear.AlterTable();
                advanceClear.AlterMember();
                advanceClear.AlterDeath();
                advanceClear.AlterOpdbill();
                // Dropping comes before CreateView and ViewCreate, since SQL Server rejects CREATE
                // for an object name that already exists.
                advanceClear.DropView();
                advanceClear.DropProc();
                advanceClear.CreateView();
                advanceClear.ViewCreate();
                advanceClear.AdvanceClearSelect();
                advanceClear.AdvanceClearUpdate();

                advanceClear.GetCurrentFullDateTime();

                // opd bill modify
                OpdBillingModify op = new OpdBillingModify();
                // Every later group follows the same pattern: drop its procedures, then run its
                // remaining steps in the listed order.
                op.DropProc();
                op.CreateTable();
                op.ReceiptInsert();
                op.OpdbillInfoInsert();
                op.TmpOpdRecSelect();
                op.TmpopdrecDelete();
                op.TmpOpdRecInsert();
                op.TmpOpdRecUpdate();
                op.OpdbillInsert();

                op.OpdBillInsertNew();
                op.TmpOpdRecSum();
                op.TmpOpdRecDeleteById();
                op.TmpOpdRecDeleteByUserId();
                op.OpdRecPostAuto();
                op.PanelRecPostAuto();
                op.TestReqPostAuto();
                op.OpdbillAllInsert();
                op.OPDBillPrintById();
                op.ChangeInsert();

                // GeneralBillingModify

                GeneralBillingModify genbill = new GeneralBillingModify();
                // Runs after the OPD billing group, so an exception here leaves the OPD billing
                // changes in place.
                genbill.DropProc();
                genbill.OpdbillAllInsertNew();

                // AdvanceClearReportModify

                AdvanceClearReportModify ar = new AdvanceClearReportModify();
                ar.DropProc();
                ar.AdvanceClearReportSelect();

                // AdvanceReceiptModify

                AdvanceReceiptModify arc = new AdvanceReceiptModify();
                // No objects or values are passed between groups in this method, and the call
                // order is the only link between them.
                arc.DropProc();
                arc.AccodeCardSelect();
                arc.AdvanceNewMemberInsert();
                arc.AdvanceOldMemberInsert();
                arc.AdvanceMemberSelect();

                // AdvanceReceiptPrintModify
                AdvanceReceiptPrintModify ap = new AdvanceReceiptPrintModify();
                ap.DropProc();
                ap.AdvanceReceiptPrintSelect();

                // AdvanceRegisterReportModify
                AdvanceRegisterReportModify ar1 = new AdvanceRegisterReportModify();
                ar1.DropProc();
                ar1.AdvanceRegisterReportSelect();

                // ChangeClearModify
                ChangeClearModify cc = new ChangeClearModify();
                // Change clearing, the change report and the due report follow as separate groups,
                // each independent of the others in this method.
                cc.DropProc();
                cc.PatientList();
                cc.PatientChangeUpdate();

                // CurrentChangeReportModify
                CurrentChangeReportModify ccm = new CurrentChangeReportModify();
                ccm.DropProc();
                ccm.CurrentChangeReportSelect();

                // CurrentDueReportModify
                CurrentDueReportModify cdr = new CurrentDueReportModify();
                cdr.DropProc();
                cdr.tOpdBillDue();
                cdr.CurrentDueReportSelect();
                cdr.TOpdbillDue1Select();
                cdr.TOpdbillDue1TotalSelect();

                // DoctorsAppointmentModify
                DoctorsAppointmentModify da = new DoctorsAppointmentModify();
                da.DropProc();
                da.DoctorAppForm();
                da.AllDocSelect();
                da.DocAppAllTimSlotByDaySelect();
                da.DocTimeSlotbyRefidSelect();
                da.DocDayAvilableByRefidSelect();
                da.DoctorAvailableTimeByDay();

                // DueClearModify

                DueClearModify dc = new DueClearModify();
                dc.DropProc();
                dc.DueClearViewSelect();
                dc.DueClearSelect();
                dc.DueClearInsert();

                // opdregistration 
                OpdRegistrationModify md = new OpdRegistrationModify();
                // Same sequence as the standalone OpdRegistrationModify endpoint, so both routes
                // make the same calls.
                md.DropProc();
                md.AlterRegistration();
                md.RegistrationAlter();
                md.RegistrationTableAlter();
                md.ServiceSelect();
                md.OpdRegServiceSelect();
                md.OpdRegHospidGeneralSelect();
                md.MemberSearch();
                md.OpdRegMemberSelect();
                md.MemberSelectLatest();
                md.MemberSelectLatestFromIpd();
                md.OpdRegDepartmentSelect();
                md.OpdRegConsultantSelect();
                md.OdRegReferedBySelect();
                md.RegistrationInsert();
                md.OpdRecInsert();
                md.ReceiptInsert();
                md.OpdRegInsert();

                // PeriodicChangeRegisterModify
                PeriodicChangeRegisterModify pr = new PeriodicChangeRegisterModify();
                // Matches the two calls made by the PeriodicChangeRegisterModify endpoint.
                pr.DropProc();
                pr.PeriodicChangeRegisterSelect();

                // PrintBillCopy
                PrintBillCopyModify pc = new PrintBillCopyModify();
                pc.DropProc();
                pc.OpdbillSelect();
                pc.OpdrecSelect();
                pc.CopyReceiptSelect();
                pc.CopyPanelRecSelect();
                pc.PrintBillCopyOpdBillUpdate();

                // PrintReceiptModify
                PrintReceiptModify prm = new PrintReceiptModify();
                prm.DropProc();
                prm.PrintReceiptSelect();
                prm.SerivceSelect();

                //InsuranceRegistrationModify
                InsuranceRegistrationModify md1 = new InsuranceRegistrationModify();
                md1.DropProc();
                md1.ClaimCodeMax();
                md1.ClaimCodeInsert();
                md1.ClaimCodeInsertNew();
                md1.InsuranceRegistration();
                md1.InsuranceRegistrationNew();
                md1.InsuranceClaimCodeSelect();

                md1.ClaimCodeMasterselect();
                md1.SsfInsuranceSchemeSelect();
                md1.SsfInsuranceSchemeProductSelect();


                // PrescriptionGenerateModify

                PrescriptionGenerateListModify pg = new PrescriptionGenerateListModify();
                // Same three calls as the PrescriptionGenerateListModify endpoint. Its methods
                // catch their own SQL errors, so a failure there is logged rather than stopping
                // this request.
                pg.DropProc();
                pg.GetConsultant();
                pg.GetPrescriptionList();

                PrescriptionGenerateModify pg1 = new PrescriptionGenerateModify();
                pg1.DropProc();
                pg1.AlterPrescription();
                pg1.DoctorEvent();
                pg1.PrescriptionGet();
                pg1.DeletePres();
                pg1.PrescriptionTemplatesInsert();
                pg1.PrescriptionInsert();
                pg1.PrescriptionUpdate();
                pg1.PrescriptionTemplatesById();
                pg1.OpdbillGetData();
                pg1.PrescriptionTemplatesSelect();


                // Reached only when every group has run without an escaping exception, and the
                // response carries no body.
                return Ok();
            }
            catch (Exception ex)
            {
                string err = ex.Message;
                // The body wraps false with the exception message. The response names neither the
                // failing group nor the stack trace.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new Message<bool, string>(false, err)));
            }
        }
    }
}
