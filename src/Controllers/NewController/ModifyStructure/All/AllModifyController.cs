using belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.OpdSectionModifyStructure;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.AccountCodeSetup;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.CardList;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.GroupCodeSetup;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.OpeningBalanceEntry;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.PurchaseTermSetup;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.Salesman;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.Sector;
using belmedor.api.Belmedor.Models.NewModels.AccountModifyStructure.Catalogue.AccountSetup.SubGroupCodeSetupModify;
using belmedor.api.Belmedor.Models.NewModels.AttendanceModifyStructure.Catalogue;
using belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ConsultantRefererPaySetup;
using belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.OrganizationMemberMaster;
using belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.PatientInformationEdit;
using belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ServiceMasterSetup;
using belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.WardBedNoSetup;
using belmedor.api.Belmedor.Models.NewModels.DashboardModifyStructure;
using belmedor.api.Belmedor.Models.NewModels.EmrModifyStructure;
using belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.CommonTools;
using belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.FamilyHealth;
using belmedor.api.Belmedor.Models.NewModels.HMISModifyStructure.InfantAndChildHealth;
using belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure;
using belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.DischargeReportEntryModify;
using belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.DischargeSectionModify;
using belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdBillingSectionModify;
using belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdReportSectionModify;
using belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdRequisitionModify;
using belmedor.api.Belmedor.Models.NewModels.IpdSectionModifyStructure.IpdSupervisionSectionModify;
using belmedor.api.Belmedor.Models.NewModels.LaboratoryModifyStructure.Catalogue;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CashReceipt;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.CreditNote;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DebitNote;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.CollectionAccountRegister.DraftReceipt;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.CashReceiptEntry;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.CreditNoteEntry;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.DebitNoteEntry;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.AccountDepartment.DebtorAccount.DraftReceiptEntry;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.Catalogue;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.InpatientSection;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Adjustment;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.Purchase;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseAdjustmentRegister.PurchaseReturn;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.PurchaseSection;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.PurchaseDepartment.StockAdjustmentSection;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsAccount.DebtorSection;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsAccount.GeneralLedger;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory.StockAnalysis;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.ReportsInventory.StockBalance;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.GoodSalesBilling;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.OrganizationMemberReport;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.Sales;
using belmedor.api.Belmedor.Models.NewModels.PharmacyModifyStrtucture.SalesDepartment.SalesSalesReturnRegister.SalesReturn;
using belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure;
using belmedor.api.Belmedor.Models.NewModels.ReportSectionModifyStructure.OrganizationMemberSectionModfy;
using belmedor.api.Belmedor.Models.NewModels.SharedModifyStructure;
using belmedor.api.Belmedor.Models.NewModels.WebMenuModifyStructure;
using belmedor.api.Belmedor.Models.NewModels.WebModifyStructure;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.All {
    /// <summary>
    /// Web API controller with no fields, no constructor of its own and no shared state; every
    /// helper it touches is a local created inside the one action, so two concurrent requests build
    /// separate helper objects even though both run the same full sequence.
    /// </summary>
    public class AllModifyController : ApiController {
        /// <summary>
        /// Attribute routing maps GET api/ModifyStructure/All to this action; the action reads no
        /// query string, route value or body, so every request performs the identical run and
        /// nothing narrows it to one module.
        /// </summary>
        [HttpGet, Route("api/ModifyStructure/All")]
        public IHttpActionResult Get() {
            // The single try covers every call down to ViewSalaryDisplay; an exception from any of
            // them goes straight to the catch, so all later groups are skipped, and this method
            // makes no attempt to reverse what the earlier calls already did.
            try {
                // Created first and kept in scope for the whole try block because it is used
                // twice: its DropProc now, and its remaining calls only after the WebMenuModify
                // group.
                SharedModify sharedModify = new SharedModify();
                // First call of every run; it happens before any other helper is created, so an
                // exception here means nothing else in the sequence executes.
                sharedModify.DropProc();

                // The WebMenuModify group sits between the two halves of the SharedModify work;
                // moving it, or moving the later SharedModify calls above it, changes which of
                // them have already run when either side throws.
                WebMenuModify webMenuModify = new WebMenuModify();
                // Follows the pattern used by nearly every helper below: DropProc on the fresh
                // instance before any of its other members.
                webMenuModify.DropProc();
                // CreateTable and CreateWebusermenu run right after DropProc and ahead of
                // MenuControlByUserid, GetByModule and the insert and delete calls on this
                // instance.
                webMenuModify.CreateTable();
                webMenuModify.CreateWebusermenu();
                webMenuModify.MenuControlByUserid();
                webMenuModify.GetByModule();
                // The four Insert* calls run from the widest level down, FormGroup, Module,
                // SubModule, Form, and the four Delete* calls below run in exactly the reverse
                // order, Form, SubModule, Module, FormGroup.
                webMenuModify.InsertByFormGroup();
                webMenuModify.InsertByModule();
                webMenuModify.InsertBySubModule();
                webMenuModify.InsertByForm();
                // First of the delete-named calls, starting at Form right after InsertByForm, so
                // the delete order mirrors the insert order.
                webMenuModify.DeleteByForm();
                webMenuModify.DeleteBySubModule();
                webMenuModify.DeleteByModule();
                webMenuModify.DeleteByFormGroup();
                // CountByUserID is called after all eight insert and delete calls and before
                // InsertModuleData.
                webMenuModify.CountByUserID();
                webMenuModify.InsertModuleData();
                // AdministratorMenuGrant is the last call on the WebMenuModify instance, so it
                // runs only if every earlier WebMenuModify call returned normally.
                webMenuModify.AdministratorMenuGrant();

                // Resumes the SharedModify instance from the top of the try block; these seven
                // calls, modifyStructureHistoryCreate through ShowColumns, run only after the
                // entire WebMenuModify group. The lowercase first letter is part of the member
                // name, and C# matches member names case-sensitively.
                sharedModify.modifyStructureHistoryCreate();
                // ErrorlogCreate runs before ErrorLogInsert on the same object, with MaxCode and
                // BarCodeMax called between them.
                sharedModify.ErrorlogCreate();
                sharedModify.MaxCode();
                sharedModify.BarCodeMax();
                sharedModify.ErrorLogInsert();
                // ConfigUpdate and ShowColumns close the SharedModify work; the DashboardModify
                // group starts only after them.
                sharedModify.ConfigUpdate();
                sharedModify.ShowColumns();
                //End SharedController//

                DashboardModify dashboardModify = new DashboardModify();
                // New DashboardModify instance; its DropProc is followed by one further call,
                // DashBoard.
                dashboardModify.DropProc();
                dashboardModify.DashBoard();
                //End DashboardController//

                AdvanceClearModify advanceClearModify = new AdvanceClearModify();
                // Unlike the usual order, this object's four Alter* calls, AlterTable,
                // AlterMember, AlterDeath and AlterOpdbill, run before its DropView and DropProc,
                // and the view-named and remaining calls come after those two; reordering changes
                // which of them have run when one throws.
                advanceClearModify.AlterTable();
                advanceClearModify.AlterMember();
                advanceClearModify.AlterDeath();
                advanceClearModify.AlterOpdbill();
                // DropView precedes DropProc here, and both precede CreateView and ViewCreate.
                advanceClearModify.DropView();
                advanceClearModify.DropProc();
                // CreateView and ViewCreate are two separate members called back to back,
                // CreateView first.
                advanceClearModify.CreateView();
                advanceClearModify.ViewCreate();
                // AdvanceClearSelect and AdvanceClearUpdate run only after both view-named calls
                // have returned.
                advanceClearModify.AdvanceClearSelect();
                advanceClearModify.AdvanceClearUpdate();
                // GetCurrentFullDateTime is the last call on the AdvanceClearModify instance.
                advanceClearModify.GetCurrentFullDateTime();
                //End AdvanceClearModify//

                OpdBillingModify opdBillingModify = new OpdBillingModify();
                // New OpdBillingModify; DropProc and then CreateTable come before every other call
                // on it, including ReceiptInsert and the TmpOpdRec-named calls.
                opdBillingModify.DropProc();
                opdBillingModify.CreateTable();
                // This ReceiptInsert belongs to OpdBillingModify; OpdRegistrationModify further
                // down has its own ReceiptInsert, and both are called in one run, this one first.
                opdBillingModify.ReceiptInsert();
                opdBillingModify.OpdbillInfoInsert();
                // The TmpOpdRec-named calls are spread out: select, delete, insert and update
                // here, then the sum and the ById and ByUserId deletes only after OpdbillInsert
                // and OpdBillInsertNew.
                opdBillingModify.TmpOpdRecSelect();
                // TmpopdrecDelete is written with lowercase letters inside the name, unlike its
                // neighbours; C# names are case-sensitive, so it binds only to a member spelled
                // exactly this way.
                opdBillingModify.TmpopdrecDelete();
                opdBillingModify.TmpOpdRecInsert();
                opdBillingModify.TmpOpdRecUpdate();
                // OpdbillInsert and OpdBillInsertNew differ in letter case as well as in the
                // suffix, so they are two distinct members and both are called, in this order.
                opdBillingModify.OpdbillInsert();
                opdBillingModify.OpdBillInsertNew();
                opdBillingModify.TmpOpdRecSum();
                opdBillingModify.TmpOpdRecDeleteById();
                opdBillingModify.TmpOpdRecDeleteByUserId();
                // Three calls ending in PostAuto run back to back: OpdRecPostAuto,
                // PanelRecPostAuto, then TestReqPostAuto.
                opdBillingModify.OpdRecPostAuto();
                opdBillingModify.PanelRecPostAuto();
                opdBillingModify.TestReqPostAuto();
                // OpdbillAllInsert is called here on OpdBillingModify; the separate
                // GeneralBillingModify object below carries OpdbillAllInsertNew.
                opdBillingModify.OpdbillAllInsert();
                opdBillingModify.OPDBillPrintById();
                // ChangeInsert closes the OpdBillingModify group, right after OPDBillPrintById.
                opdBillingModify.ChangeInsert();
                //End OpdBillingModify//
                GeneralBillingModify generalBillingModify = new GeneralBillingModify();
                // GeneralBillingModify gets its own instance with just DropProc and
                // OpdbillAllInsertNew, and it runs only after the whole OpdBillingModify group.
                generalBillingModify.DropProc();
                generalBillingModify.OpdbillAllInsertNew();

                // AdvanceClearReportModify: DropProc followed by one select call,
                // AdvanceClearReportSelect.
                AdvanceClearReportModify advanceClearReportModify = new AdvanceClearReportModify();
                advanceClearReportModify.DropProc();
                advanceClearReportModify.AdvanceClearReportSelect();

                // AdvanceReceiptModify: DropProc first, then AccodeCardSelect, the two
                // member-insert calls and AdvanceMemberSelect.
                AdvanceReceiptModify advanceReceiptModify = new AdvanceReceiptModify();
                advanceReceiptModify.DropProc();
                advanceReceiptModify.AccodeCardSelect();
                // The New and Old member inserts run in that order, both before
                // AdvanceMemberSelect.
                advanceReceiptModify.AdvanceNewMemberInsert();
                advanceReceiptModify.AdvanceOldMemberInsert();
                advanceReceiptModify.AdvanceMemberSelect();

                // AdvanceReceiptPrintModify has only DropProc and AdvanceReceiptPrintSelect.
                AdvanceReceiptPrintModify advanceReceiptPrintModify = new AdvanceReceiptPrintModify();
                advanceReceiptPrintModify.DropProc();
                advanceReceiptPrintModify.AdvanceReceiptPrintSelect();
                // End AdvanceReceiptPrint//

                AdvanceRegisterReportModify advanceRegisterReportModify = new AdvanceRegisterReportModify();
                // AdvanceRegisterReportModify: DropProc, then its single select call.
                advanceRegisterReportModify.DropProc();
                advanceRegisterReportModify.AdvanceRegisterReportSelect();

                // ChangeClearModify: DropProc, PatientList, then PatientChangeUpdate last.
                ChangeClearModify changeClearModify = new ChangeClearModify();
                changeClearModify.DropProc();
                changeClearModify.PatientList();
                changeClearModify.PatientChangeUpdate();

                // CurrentChangeReportModify: DropProc and CurrentChangeReportSelect.
                CurrentChangeReportModify currentChangeReportModify = new CurrentChangeReportModify();
                currentChangeReportModify.DropProc();
                currentChangeReportModify.CurrentChangeReportSelect();

                // CurrentDueReportModify: DropProc, then tOpdBillDue, whose name starts with a
                // lowercase t, before the three select calls.
                CurrentDueReportModify currentDueReportModify = new CurrentDueReportModify();
                currentDueReportModify.DropProc();
                currentDueReportModify.tOpdBillDue();
                currentDueReportModify.CurrentDueReportSelect();
                // TOpdbillDue1Select precedes TOpdbillDue1TotalSelect, and both follow
                // CurrentDueReportSelect.
                currentDueReportModify.TOpdbillDue1Select();
                currentDueReportModify.TOpdbillDue1TotalSelect();

                // DoctorsAppointmentModify: DropProc, DoctorAppForm, then five further calls whose
                // names mention doctors, days and time slots.
                DoctorsAppointmentModify doctorsAppointmentModify = new DoctorsAppointmentModify();
                doctorsAppointmentModify.DropProc();
                doctorsAppointmentModify.DoctorAppForm();
                doctorsAppointmentModify.AllDocSelect();
                doctorsAppointmentModify.DocAppAllTimSlotByDaySelect();
                doctorsAppointmentModify.DocTimeSlotbyRefidSelect();
                doctorsAppointmentModify.DocDayAvilableByRefidSelect();
                doctorsAppointmentModify.DoctorAvailableTimeByDay();

                // DueClearModify: DropProc, two select calls, then DueClearInsert last.
                DueClearModify dueClearModify = new DueClearModify();
                dueClearModify.DropProc();
                dueClearModify.DueClearViewSelect();
                dueClearModify.DueClearSelect();
                dueClearModify.DueClearInsert();

                // OpdRegistrationModify: DropProc first and OpdRegInsert last, with three
                // alter-named calls straight after DropProc.
                OpdRegistrationModify opdRegistrationModify = new OpdRegistrationModify();
                opdRegistrationModify.DropProc();
                // AlterRegistration, RegistrationAlter and RegistrationTableAlter are three
                // separate members, called in this order before any select call on this object.
                opdRegistrationModify.AlterRegistration();
                opdRegistrationModify.RegistrationAlter();
                opdRegistrationModify.RegistrationTableAlter();
                opdRegistrationModify.ServiceSelect();
                opdRegistrationModify.OpdRegServiceSelect();
                opdRegistrationModify.OpdRegHospidGeneralSelect();
                // MemberSearch and the three member-select calls run between the service selects
                // and the department, consultant and referrer selects.
                opdRegistrationModify.MemberSearch();
                opdRegistrationModify.OpdRegMemberSelect();
                opdRegistrationModify.MemberSelectLatest();
                opdRegistrationModify.MemberSelectLatestFromIpd();
                opdRegistrationModify.OpdRegDepartmentSelect();
                opdRegistrationModify.OpdRegConsultantSelect();
                // OdRegReferedBySelect is called exactly as declared; C# requires the member name
                // to match character for character.
                opdRegistrationModify.OdRegReferedBySelect();
                // The four insert calls, RegistrationInsert, OpdRecInsert, ReceiptInsert and
                // OpdRegInsert, all come after every select call on this object.
                opdRegistrationModify.RegistrationInsert();
                opdRegistrationModify.OpdRecInsert();
                opdRegistrationModify.ReceiptInsert();
                opdRegistrationModify.OpdRegInsert();

                // PeriodicChangeRegisterModify: DropProc and a single select.
                PeriodicChangeRegisterModify periodicChangeRegisterModify = new PeriodicChangeRegisterModify();
                periodicChangeRegisterModify.DropProc();
                periodicChangeRegisterModify.PeriodicChangeRegisterSelect();

                // PrintBillCopyModify: DropProc, four select calls, then
                // PrintBillCopyOpdBillUpdate last.
                PrintBillCopyModify printBillCopyModify = new PrintBillCopyModify();
                printBillCopyModify.DropProc();
                printBillCopyModify.OpdbillSelect();
                printBillCopyModify.OpdrecSelect();
                printBillCopyModify.CopyReceiptSelect();
                printBillCopyModify.CopyPanelRecSelect();
                printBillCopyModify.PrintBillCopyOpdBillUpdate();

                // PrintReceiptModify: DropProc, PrintReceiptSelect, then SerivceSelect, a member
                // name used exactly as declared.
                PrintReceiptModify printReceiptModify = new PrintReceiptModify();
                printReceiptModify.DropProc();
                printReceiptModify.PrintReceiptSelect();
                printReceiptModify.SerivceSelect();

                // InsuranceRegistrationModify: ClaimCodeMax runs right after DropProc and before
                // both claim-code insert calls.
                InsuranceRegistrationModify insuranceRegistrationModify = new InsuranceRegistrationModify();
                insuranceRegistrationModify.DropProc();
                insuranceRegistrationModify.ClaimCodeMax();
                insuranceRegistrationModify.ClaimCodeInsert();
                // ClaimCodeInsert and ClaimCodeInsertNew, like InsuranceRegistration and
                // InsuranceRegistrationNew, are pairs of separate members; the plain name is
                // called before the New one in each pair.
                insuranceRegistrationModify.ClaimCodeInsertNew();
                insuranceRegistrationModify.InsuranceRegistration();
                insuranceRegistrationModify.InsuranceRegistrationNew();
                insuranceRegistrationModify.InsuranceClaimCodeSelect();
                insuranceRegistrationModify.ClaimCodeMasterselect();
                // The two Ssf-named selects close this group, the scheme select before the
                // scheme-product select.
                insuranceRegistrationModify.SsfInsuranceSchemeSelect();
                insuranceRegistrationModify.SsfInsuranceSchemeProductSelect();

                // PrescriptionGenerateListModify: DropProc, GetConsultant, then
                // GetPrescriptionList.
                PrescriptionGenerateListModify prescriptionGenerateListModify = new PrescriptionGenerateListModify();
                prescriptionGenerateListModify.DropProc();
                prescriptionGenerateListModify.GetConsultant();
                prescriptionGenerateListModify.GetPrescriptionList();

                // PrescriptionGenerateModify: AlterPrescription comes right after DropProc, ahead
                // of DoctorEvent and the prescription get, delete, insert and update calls.
                PrescriptionGenerateModify prescriptionGenerateModify = new PrescriptionGenerateModify();
                prescriptionGenerateModify.DropProc();
                prescriptionGenerateModify.AlterPrescription();
                prescriptionGenerateModify.DoctorEvent();
                prescriptionGenerateModify.PrescriptionGet();
                prescriptionGenerateModify.DeletePres();
                // PrescriptionTemplatesInsert runs before PrescriptionTemplatesById and
                // PrescriptionTemplatesSelect, which come further down with OpdbillGetData between
                // them.
                prescriptionGenerateModify.PrescriptionTemplatesInsert();
                prescriptionGenerateModify.PrescriptionInsert();
                prescriptionGenerateModify.PrescriptionUpdate();
                prescriptionGenerateModify.PrescriptionTemplatesById();
                prescriptionGenerateModify.OpdbillGetData();
                prescriptionGenerateModify.PrescriptionTemplatesSelect();
                #region Service Master setup
                // DivisionModify: DropProc, then get, insert, update and report in that order; the
                // region markers around this block only fold text in the editor and have no effect
                // on what runs.
                DivisionModify divisionModify = new DivisionModify();
                divisionModify.DropProc();
                divisionModify.DivisionGet();
                divisionModify.DivisionInsert();
                divisionModify.DivisionUpdate();
                divisionModify.DivisionReport();

                // ServiceGroupSetupModify: ConsultantGet is called before the ServGroup-named
                // calls, and GroupwiseServiceExport is last.
                ServiceGroupSetupModify serviceGroupSetupModify = new ServiceGroupSetupModify();
                serviceGroupSetupModify.DropProc();
                serviceGroupSetupModify.ConsultantGet();
                serviceGroupSetupModify.ServGroupInsert();
                serviceGroupSetupModify.ServGroupUpdate();
                serviceGroupSetupModify.ServGroupSelect();
                serviceGroupSetupModify.ServGroupReport();
                serviceGroupSetupModify.GroupwiseServiceExport();

                // ServicePanelSetupModify: after DropProc, AlterUserlist and
                // OrganizServiceRateCreate run before ServicePanelGet and everything else on this
                // instance.
                ServicePanelSetupModify servicePanelSetupModify = new ServicePanelSetupModify();
                servicePanelSetupModify.DropProc();
                servicePanelSetupModify.AlterUserlist();
                // OrganizServiceRateCreate precedes OrganizServiceRateInsert,
                // OrganizServiceRateUpdate and OrganizRateByServid, which come much later on this
                // same instance, after the blank line.
                servicePanelSetupModify.OrganizServiceRateCreate();
                servicePanelSetupModify.ServicePanelGet();
                servicePanelSetupModify.ServicePanelInsert();
                servicePanelSetupModify.RefererGet();
                servicePanelSetupModify.SbCodeGet();
                servicePanelSetupModify.UserGet();
                servicePanelSetupModify.ServicePanelUpdate();
                servicePanelSetupModify.PanelGet();
                // ServiceInclusionSelect and ServiceInclusionInsert run here;
                // ServiceInclusionReport and ServiceInclusionDelete follow a few calls later on
                // the same instance.
                servicePanelSetupModify.ServiceInclusionSelect();
                servicePanelSetupModify.ServiceInclusionInsert();
                // ServiceSelect here and ServicesSelect further down are two different members on
                // this object, and both are called.
                servicePanelSetupModify.ServiceSelect();
                servicePanelSetupModify.ServidGet();
                servicePanelSetupModify.ServiceInclusionReport();
                servicePanelSetupModify.ServiceInclusionDelete();
                servicePanelSetupModify.AcCodeGet();
                servicePanelSetupModify.ServnameReport();
                servicePanelSetupModify.ServicePanelSetupReport();

                // The same servicePanelSetupModify instance continues after the blank line; there
                // is no new object and no second DropProc before these nine calls.
                servicePanelSetupModify.UserlistToCmplistInsert();
                servicePanelSetupModify.UserCmpListGet();
                servicePanelSetupModify.UserCmpListDeleteBySn();
                servicePanelSetupModify.ServicesSelect();
                servicePanelSetupModify.ServicesSelectByOrgid();
                // OrganizServiceRateInsert, then OrganizServiceRateUpdate, then
                // OrganizRateByServid and ServiceRateByGrpid as the last two calls on this
                // instance.
                servicePanelSetupModify.OrganizServiceRateInsert();
                servicePanelSetupModify.OrganizServiceRateUpdate();
                servicePanelSetupModify.OrganizRateByServid();
                servicePanelSetupModify.ServiceRateByGrpid();

                // ServiceInclusionCheckModify: DropProc, ServiceGet, ServiceInclusionGet, then add
                // and remove.
                ServiceInclusionCheckModify serviceInclusionCheckModify = new ServiceInclusionCheckModify();
                serviceInclusionCheckModify.DropProc();
                serviceInclusionCheckModify.ServiceGet();
                serviceInclusionCheckModify.ServiceInclusionGet();
                serviceInclusionCheckModify.ServiceInclusionAdd();
                serviceInclusionCheckModify.ServiceInclusionRemove();

                // AddServicesinPanelPackageModify: DropProc, two panel reads, GetSum,
                // ServiceSelect, then add, edit, delete and report.
                AddServicesinPanelPackageModify addServicesinPanelPackageModify = new AddServicesinPanelPackageModify();
                addServicesinPanelPackageModify.DropProc();
                addServicesinPanelPackageModify.PanelSelect();
                addServicesinPanelPackageModify.PanelDetailGet();
                addServicesinPanelPackageModify.GetSum();
                addServicesinPanelPackageModify.ServiceSelect();
                addServicesinPanelPackageModify.ServicePanelAdd();
                addServicesinPanelPackageModify.ServicePanelEdit();
                addServicesinPanelPackageModify.ServicePanelDelete();
                addServicesinPanelPackageModify.ServicePanelReport();
                // SchemeDiscountCatalogueModify is created right after the previous group with no
                // blank line between; it is still a separate instance with its own DropProc.
                SchemeDiscountCatalogueModify schemeDiscountCatalogueModify = new SchemeDiscountCatalogueModify();
                schemeDiscountCatalogueModify.DropProc();
                // The Discount* calls run select, add, update, report, then DbClickServiceGet,
                // then the DiscountPlanDetail* calls in get, add, update, delete, report order.
                schemeDiscountCatalogueModify.DiscountSelect();
                schemeDiscountCatalogueModify.DiscountAdd();
                schemeDiscountCatalogueModify.DiscountUpdate();
                schemeDiscountCatalogueModify.DiscountReport();
                schemeDiscountCatalogueModify.DbClickServiceGet();
                schemeDiscountCatalogueModify.DiscountPlanDetailGet();
                schemeDiscountCatalogueModify.DiscountPlanDetailAdd();
                schemeDiscountCatalogueModify.DiscountPlanDetailUpdate();
                schemeDiscountCatalogueModify.DiscountPlanDetailDelete();
                schemeDiscountCatalogueModify.DiscountPlanDetailReport();
                // ServiceTypeModify: DropProc, ServiceTypeInsertUpdate, then ServiceTypeSelect.
                ServiceTypeModify serviceTypeModify = new ServiceTypeModify();
                serviceTypeModify.DropProc();
                serviceTypeModify.ServiceTypeInsertUpdate();
                serviceTypeModify.ServiceTypeSelect();
                // ServiceStandardTimeModify: the four ServiceWardtime calls run select, insert,
                // update, delete.
                ServiceStandardTimeModify serviceStandardTimeModify = new ServiceStandardTimeModify();
                serviceStandardTimeModify.DropProc();
                serviceStandardTimeModify.ServiceWardtimeSelect();
                serviceStandardTimeModify.ServiceWardtimeInsert();
                serviceStandardTimeModify.ServiceWardtimeUpdate();
                serviceStandardTimeModify.ServiceWardtimeDelete();
                // ServiceParametersResultCheckModify: select, insert and update after DropProc.
                ServiceParametersResultCheckModify serviceParametersResultCheckModify = new ServiceParametersResultCheckModify();
                serviceParametersResultCheckModify.DropProc();
                serviceParametersResultCheckModify.ServiceParamSelect();
                serviceParametersResultCheckModify.ServiceParamInsert();
                serviceParametersResultCheckModify.ServiceParamUpdate();

                #endregion

                #region Consultant,referer and pay setup

                // SpecialitySetupModify: SpecialityAlter runs directly after DropProc, before the
                // get, insert and update calls.
                SpecialitySetupModify specialitySetupModify = new SpecialitySetupModify();
                specialitySetupModify.DropProc();
                specialitySetupModify.SpecialityAlter();
                specialitySetupModify.SpecialityGet();
                specialitySetupModify.SpecialityInsert();
                specialitySetupModify.SpecialityUpdate();
                // ReferrerConsultantSetupModify: eight calls after DropProc, ending with
                // AmbulanceExport.
                ReferrerConsultantSetupModify referrerConsultantSetupModify = new ReferrerConsultantSetupModify();
                referrerConsultantSetupModify.DropProc();
                referrerConsultantSetupModify.ReferrerGet();
                referrerConsultantSetupModify.ReferrerInsert();
                referrerConsultantSetupModify.ReferrerFormClick();
                referrerConsultantSetupModify.ReferrerUpdate();
                // AcCodeGet and SalesmanGet here belong to ReferrerConsultantSetupModify;
                // ServicePanelSetupModify and SalesmanModify have members with the same names, and
                // each call binds to the type of the variable it is made on.
                referrerConsultantSetupModify.AcCodeGet();
                referrerConsultantSetupModify.SalesmanGet();
                referrerConsultantSetupModify.SpecialitySelect();
                referrerConsultantSetupModify.AmbulanceExport();
                // ConsultantClassSetupModify: DropProc, then insert, get and update.
                ConsultantClassSetupModify consultantClassSetupModify = new ConsultantClassSetupModify();
                consultantClassSetupModify.DropProc();
                consultantClassSetupModify.ConsultantClassInsert();
                consultantClassSetupModify.ConsultantClassGet();
                consultantClassSetupModify.ConsultantClassUpdate();
                // ConsultantOPDDepartmentSetupModify: two OpdSetupGet calls, then the
                // referer-department get, the type update, and DepartmentRefererGet.
                ConsultantOPDDepartmentSetupModify consultantOPDDepartmentSetupModify = new ConsultantOPDDepartmentSetupModify();
                consultantOPDDepartmentSetupModify.DropProc();
                consultantOPDDepartmentSetupModify.OpdSetupGetReferer();
                consultantOPDDepartmentSetupModify.OpdSetupGetDepartment();
                consultantOPDDepartmentSetupModify.RefererDepartmentGet();
                consultantOPDDepartmentSetupModify.RefererDepartmentTypeUpdate();
                consultantOPDDepartmentSetupModify.DepartmentRefererGet();
                // RefererGroupNameSetupModify: template-name get, add, update and select, then
                // TemplateServiceDetailsSingleInsert last.
                RefererGroupNameSetupModify refererGroupNameSetupModify = new RefererGroupNameSetupModify();
                refererGroupNameSetupModify.DropProc();
                refererGroupNameSetupModify.RefererTemplateNameGet();
                refererGroupNameSetupModify.RefererTemplateNameAdd();
                refererGroupNameSetupModify.RefererTemplateNameUpdate();
                refererGroupNameSetupModify.TemplateNameSelect();
                refererGroupNameSetupModify.TemplateServiceDetailsSingleInsert();
                #endregion

                #region Organtization member master
                // MemberOrganizationModify: OrgGet, OrgInsert, OrgUpdate, MemberOrgSelect, then
                // MemberOrgReport.
                MemberOrganizationModify memberOrganizationModify = new MemberOrganizationModify();
                memberOrganizationModify.DropProc();
                memberOrganizationModify.OrgGet();
                memberOrganizationModify.OrgInsert();
                memberOrganizationModify.OrgUpdate();
                memberOrganizationModify.MemberOrgSelect();
                memberOrganizationModify.MemberOrgReport();
                // OrganizationDepartmentSetupModify: six calls after DropProc, ending with the two
                // report calls.
                OrganizationDepartmentSetupModify organizationDepartmentSetupModify = new OrganizationDepartmentSetupModify();
                organizationDepartmentSetupModify.DropProc();
                organizationDepartmentSetupModify.OrgDeptGet();
                organizationDepartmentSetupModify.DeptInsert();
                organizationDepartmentSetupModify.DeptUpdate();
                organizationDepartmentSetupModify.DeptSelectByDptid();
                organizationDepartmentSetupModify.OrgDeptReport();
                organizationDepartmentSetupModify.OrgDeptDbClickReport();
                // MemberSetupModify: six alter- and create-named calls run straight after DropProc
                // and before MemberInsert.
                MemberSetupModify memberSetupModify = new MemberSetupModify();
                memberSetupModify.DropProc();
                // AlterMember here and AlterMember on AdvanceClearModify much earlier are separate
                // members on separate types; both run in one request.
                memberSetupModify.AlterMember();
                memberSetupModify.MemberAlter();
                memberSetupModify.AlterMemberContact();
                // CountryCreate runs before ProvinceCreate, and both before AlterDistrict.
                memberSetupModify.CountryCreate();
                memberSetupModify.ProvinceCreate();
                memberSetupModify.AlterDistrict();
                memberSetupModify.MemberInsert();
                memberSetupModify.MemberUpdate();
                // MemberGetByPagination runs before MemberGet, and Report is the last call on this
                // object.
                memberSetupModify.MemberGetByPagination();
                memberSetupModify.MemberGet();
                memberSetupModify.Dbclickreport();
                memberSetupModify.SubMemberList();
                memberSetupModify.Report();
                // MemberDiscountMasterSetupModify: OrgDiscountGet, then list, insert, update and
                // delete.
                MemberDiscountMasterSetupModify memberDiscountMasterSetupModify = new MemberDiscountMasterSetupModify();
                memberDiscountMasterSetupModify.DropProc();
                memberDiscountMasterSetupModify.OrgDiscountGet();
                memberDiscountMasterSetupModify.MemberDiscountMasterSetupList();
                memberDiscountMasterSetupModify.MemberDiscountMasterSetupInsert();
                memberDiscountMasterSetupModify.MemberDiscountMasterSetupUpdate();
                memberDiscountMasterSetupModify.MemberDiscountMasterSetupDelete();
                // MemberPharmacySalesTemplateModify: template insert, update and by-Hospid select,
                // then three detail calls.
                MemberPharmacySalesTemplateModify memberPharmacySalesTemplateModify = new MemberPharmacySalesTemplateModify();
                memberPharmacySalesTemplateModify.DropProc();
                memberPharmacySalesTemplateModify.MemberSalesTemplateInsert();
                memberPharmacySalesTemplateModify.MemberSalesTemplateUpdate();
                memberPharmacySalesTemplateModify.MemberSalesTemplateByHospid();
                memberPharmacySalesTemplateModify.MemberSalesTemplateDetailSelect();
                memberPharmacySalesTemplateModify.MemberSalesTemplateDetailInsert();
                // MemberSalesTemplateDetailDetail is called as declared and is the last call of
                // this group.
                memberPharmacySalesTemplateModify.MemberSalesTemplateDetailDetail();
                #endregion

                #region Patient information Edit
                // PatientInfoOutPatientModify: history get, the two out-patient report calls, then
                // DiscountMemberList.
                PatientInfoOutPatientModify patientInfoOutPatientModify = new PatientInfoOutPatientModify();
                patientInfoOutPatientModify.DropProc();
                patientInfoOutPatientModify.PatientHistoryGet();
                patientInfoOutPatientModify.OutPatientReport();
                patientInfoOutPatientModify.OutPatientReportDateRange();
                patientInfoOutPatientModify.DiscountMemberList();
                // PatientInfoInPatientModify: after DropProc come AlterTableInpatient,
                // AlterInpatient, InpatientAmbulanceAdd and InpatientAlter, all before
                // PatientEditInPatient.
                PatientInfoInPatientModify patientInfoInPatientModify = new PatientInfoInPatientModify();
                patientInfoInPatientModify.DropProc();
                // AlterInpatient here has a namesake on IpdRegistrationModify, called later in the
                // IPD report part of the run; each binds to its own type.
                patientInfoInPatientModify.AlterTableInpatient();
                patientInfoInPatientModify.AlterInpatient();
                patientInfoInPatientModify.InpatientAmbulanceAdd();
                patientInfoInPatientModify.InpatientAlter();
                patientInfoInPatientModify.PatientEditInPatient();
                // InpatientAdd is called between PatientEditInPatient and
                // PatientEditInPatientUpdate.
                patientInfoInPatientModify.InpatientAdd();
                patientInfoInPatientModify.PatientEditInPatientUpdate();
                // EthinicModify: DropProc, EthinicGet, then EthinicInsertUpdate.
                EthinicModify ethinicModify = new EthinicModify();
                ethinicModify.DropProc();
                ethinicModify.EthinicGet();
                ethinicModify.EthinicInsertUpdate();
                // NagarVDCSetupModify: five calls after DropProc, ending in ProvinceSelect.
                NagarVDCSetupModify nagarVDCSetupModify = new NagarVDCSetupModify();
                nagarVDCSetupModify.DropProc();
                nagarVDCSetupModify.NagarVdcGet();
                nagarVDCSetupModify.DistrictGet();
                nagarVDCSetupModify.NagarVdcInsertUpdate();
                nagarVDCSetupModify.NagarVdcDetailsSelect();
                nagarVDCSetupModify.ProvinceSelect();
                #endregion
                #region Ward/Bed Setup
                // HospitalWardSetupModify: get, insert, update after DropProc.
                HospitalWardSetupModify hospitalWardSetupModify = new HospitalWardSetupModify();
                hospitalWardSetupModify.DropProc();
                hospitalWardSetupModify.WardGet();
                hospitalWardSetupModify.WardInsert();
                hospitalWardSetupModify.WardUpdate();
                // BedRackDefineModify: get, insert, update after DropProc, same shape as the ward
                // group above.
                BedRackDefineModify bedRackDefineModify = new BedRackDefineModify();
                bedRackDefineModify.DropProc();
                bedRackDefineModify.BedRackGet();
                bedRackDefineModify.BedRackInsert();
                bedRackDefineModify.BedRackUpdate();
                // PatientSourceModify: PatientSourceCreate comes right after DropProc and ahead of
                // insert, update and select.
                PatientSourceModify patientSourceModify = new PatientSourceModify();
                patientSourceModify.DropProc();
                patientSourceModify.PatientSourceCreate();
                patientSourceModify.PatientSourceInsert();
                patientSourceModify.PatientSourceUpdate();
                patientSourceModify.PatientSourceSelect();
                #endregion
                #region IPD SECTION
                //#region DischargeSheetModify

                DischargeSheetModify dischargeSheetModify = new DischargeSheetModify();
                // DischargeSheetModify: after DropProc, ten create-, alter- and delete-named calls
                // run before the first select, InpatientSelect.
                dischargeSheetModify.DropProc();
                dischargeSheetModify.DischargeSheetDetailsCreate();
                dischargeSheetModify.DischargeSheetTemplatesCreate();
                dischargeSheetModify.DynamicTemplateNameCreate();
                // DischargeSheetAlter, AlterDischargeSheet, DischargeSheetTableAlter and
                // AlterTableDischargeSheet are four distinct members despite the similar names,
                // called in this order.
                dischargeSheetModify.DischargeSheetAlter();
                dischargeSheetModify.AlterDischargeSheet();
                dischargeSheetModify.DischargeSheetTableAlter();
                dischargeSheetModify.AlterTableDischargeSheet();
                // The t-prefixed and unprefixed MedicationOnDischargeSheets members are different;
                // each create-named one is called once, and tMedicationOnDischargeSheetsDelete
                // follows both.
                dischargeSheetModify.tMedicationOnDischargeSheetsCreate();
                dischargeSheetModify.MedicationOnDischargeSheetsCreate();
                dischargeSheetModify.tMedicationOnDischargeSheetsDelete();
                dischargeSheetModify.InpatientSelect();
                dischargeSheetModify.InpatientSelectByIpdno();
                dischargeSheetModify.RefererSelect();
                dischargeSheetModify.DischargeSheetSelect();
                // DischargeSheetInsert runs before GetPatient and DischargeSheetDetailsInsert;
                // DischargeSheetDetailsSelectByInvno follows the details insert.
                dischargeSheetModify.DischargeSheetInsert();
                dischargeSheetModify.GetPatient();
                dischargeSheetModify.DischargeSheetDetailsInsert();
                dischargeSheetModify.DischargeSheetDetailsSelectByInvno();
                // Templates select, insert and update, then DynamicTemplateName insert, update and
                // select.
                dischargeSheetModify.DischargeSheetTemplatesSelect();
                dischargeSheetModify.DischargeSheetTemplatesInsert();
                dischargeSheetModify.DischargeSheetTemplatesUpdate();
                dischargeSheetModify.DynamicTemplateNameInsert();
                dischargeSheetModify.DynamicTemplateNameUpdate();
                dischargeSheetModify.DynamicTemplateNameSelect();
                // tMedicationOnDischargeSheetsInsert is followed by selects on both the unprefixed
                // and the t-prefixed members, unprefixed first.
                dischargeSheetModify.tMedicationOnDischargeSheetsInsert();
                dischargeSheetModify.MedicationOnDischargeSheetsSelect();
                dischargeSheetModify.tMedicationOnDischargeSheetsSelect();
                //#endregion

                #region IpdBilling Section
                //Start BedRackList Modify//

                BedRackListModify bedRackListModify = new BedRackListModify();
                // BedRackListModify: DropProc then BedRackSelect; the //Start and //End lines
                // around these groups are plain comments and mark nothing at run time.
                bedRackListModify.DropProc();
                bedRackListModify.BedRackSelect();
                //Start BedTransfer Modify//

                BedTransferModify bedTransferModify = new BedTransferModify();
                // BedTransferModify: BedRackPartSelect before BedTransferInsert.
                bedTransferModify.DropProc();
                bedTransferModify.BedRackPartSelect();
                bedTransferModify.BedTransferInsert();
                //Start Deposit Modify//

                DepositModify depositModify = new DepositModify();
                // DepositModify: five get-named calls, then DepositInsert, then IPDBalance last.
                depositModify.DropProc();
                depositModify.DepositGetTotal();
                depositModify.DepositGet();
                depositModify.DepositGetRefund();
                depositModify.DepositGetReceipt();
                depositModify.DepositGetAdvance();
                depositModify.DepositInsert();
                depositModify.IPDBalance();
                //Start Deposit Slip Modify//

                DepositSlipModify depositSlipModify = new DepositSlipModify();
                // DepositSlipModify: DropProc and DepositSlip.
                depositSlipModify.DropProc();
                depositSlipModify.DepositSlip();
                //Start IpdRegistration Slip Modify//

                IpdRegistrationSlipModify ipdRegistrationSlipModify = new IpdRegistrationSlipModify();
                // IpdRegistrationSlipModify: DropProc and IpdRegSlip.
                ipdRegistrationSlipModify.DropProc();
                ipdRegistrationSlipModify.IpdRegSlip();
                //Start Refund Slip Modify//

                RefundSlipModify refundSlipModify = new RefundSlipModify();
                // RefundSlipModify: DropProc and RefundSlip.
                refundSlipModify.DropProc();
                refundSlipModify.RefundSlip();

                //End IpdModifyStructure

                BedBookingModify bedBookingModify = new BedBookingModify();
                // BedBookingModify: DropProc and BedBookingInsert.
                bedBookingModify.DropProc();
                bedBookingModify.BedBookingInsert();

                // BedBookedClearModify: DropProc and BedBookedClearInsert, the last calls before
                // the IPD report region.
                BedBookedClearModify bedBookedClearModify = new BedBookedClearModify();
                bedBookedClearModify.DropProc();
                bedBookedClearModify.BedBookedClearInsert();
                #endregion

                #region IPD Report Section
                // BedTransactionReportModify: BedTransInPatientSelect before BedTransactionReport.
                BedTransactionReportModify bedTransactionReportModify = new BedTransactionReportModify();
                bedTransactionReportModify.DropProc();
                bedTransactionReportModify.BedTransInPatientSelect();
                bedTransactionReportModify.BedTransactionReport();

                // DischargeSheetReportModify: one report call after DropProc.
                DischargeSheetReportModify dischargeSheetReportModify = new DischargeSheetReportModify();
                dischargeSheetReportModify.DropProc();
                dischargeSheetReportModify.DischargeSheetReport();

                // DischargeReportModify: select, then count.
                DischargeReportModify dischargeReportModify = new DischargeReportModify();
                dischargeReportModify.DropProc();
                dischargeReportModify.DischargeReportSelect();
                dischargeReportModify.DischargeReportCount();

                // IpdSaveBillCancelModify: DropProc and IpdSaveBillCancel.
                IpdSaveBillCancelModify ipdSaveBillCancelModify = new IpdSaveBillCancelModify();
                ipdSaveBillCancelModify.DropProc();
                ipdSaveBillCancelModify.IpdSaveBillCancel();

                // IpdRegistrationRegisterModify: select, count, then DbClickReport.
                IpdRegistrationRegisterModify ipdRegistrationRegisterModify = new IpdRegistrationRegisterModify();
                ipdRegistrationRegisterModify.DropProc();
                ipdRegistrationRegisterModify.IpdRegSelect();
                ipdRegistrationRegisterModify.IpdRegCount();
                ipdRegistrationRegisterModify.DbClickReport();

                // DepositRefundModify: insert, then balance.
                DepositRefundModify depositRefundModify = new DepositRefundModify();
                depositRefundModify.DropProc();
                depositRefundModify.DepositRefundInsert();
                depositRefundModify.DepositRefundBalance();

                // IpdRegistrationModify: AlterInpatient right after DropProc, ahead of the
                // bed-rack and referer selects and IpdRegistration.
                IpdRegistrationModify ipdRegistrationModify = new IpdRegistrationModify();
                ipdRegistrationModify.DropProc();
                ipdRegistrationModify.AlterInpatient();
                ipdRegistrationModify.BedrackListSelect();
                ipdRegistrationModify.RefererSelect();
                // IpdRegistration, then the two date-range selects, then IpdInsuranceInsert last.
                ipdRegistrationModify.IpdRegistration();
                ipdRegistrationModify.InpatientGetByDateRange();
                ipdRegistrationModify.DischargedInpatientSelectByDateRange();
                ipdRegistrationModify.IpdInsuranceInsert();

                // DepositReportModify: select, sum select, then DepositCrystalReport.
                DepositReportModify depositReportModify = new DepositReportModify();
                depositReportModify.DropProc();
                depositReportModify.DepositReportSelect();
                depositReportModify.DepositReportSelectSum();
                depositReportModify.DepositCrystalReport();

                // DepositRefundReportModify: DropProc and one select.
                DepositRefundReportModify depositRefundReportModify = new DepositRefundReportModify();
                depositRefundReportModify.DropProc();
                depositRefundReportModify.DepositRefundReportSelect();

                // IpdTrialModify: select, then total.
                IpdTrialModify ipdTrialModify = new IpdTrialModify();
                ipdTrialModify.DropProc();
                ipdTrialModify.IpdTrialSelect();
                ipdTrialModify.IpdTrialTotal();

                // DeathCertificateReportModify: get, then the two crystal-report-named calls.
                DeathCertificateReportModify deathCertificateReportModify = new DeathCertificateReportModify();
                deathCertificateReportModify.DropProc();
                deathCertificateReportModify.DeathCertificateReportGet();
                deathCertificateReportModify.DeathCertificateCrystalReport();
                deathCertificateReportModify.DeathCertificateDbClickCrystalReport();

                // DailyCensusReportModify: two summary calls, GetTotalBed, then the two
                // DbClick-named calls.
                DailyCensusReportModify dailyCensusReportModify = new DailyCensusReportModify();
                dailyCensusReportModify.DropProc();
                dailyCensusReportModify.DailyCensusPatientSummary();
                dailyCensusReportModify.DailyCensusWardSummary();
                dailyCensusReportModify.GetTotalBed();
                dailyCensusReportModify.DailyCensusWardwiseDbClick();
                dailyCensusReportModify.DailyCensusRefererDbClick();

                // IpdOpeningBalanceModify: DropProc and IpdOpeningBalance.
                IpdOpeningBalanceModify ipdOpeningBalanceModify = new IpdOpeningBalanceModify();
                ipdOpeningBalanceModify.DropProc();
                ipdOpeningBalanceModify.IpdOpeningBalance();

                // RevertDischargePostModify: DropProc and RevertDischargePost.
                RevertDischargePostModify revertDischargePostModify = new RevertDischargePostModify();
                revertDischargePostModify.DropProc();
                revertDischargePostModify.RevertDischargePost();

                // RevertDepositRefundPostModify: DropProc and RevertDepositRefundPost, closing the
                // IPD report region.
                RevertDepositRefundPostModify revertDepositRefundPostModify = new RevertDepositRefundPostModify();
                revertDepositRefundPostModify.DropProc();
                revertDepositRefundPostModify.RevertDepositRefundPost();
                #endregion

                #region  DischargeModifyStructure
                // DischargeModify: AcCodeSelectByFirmAndBillmode first after DropProc, then five
                // Discharge-named amount, total, discount, deposit and refund calls, the ICD
                // select, and DischargeInsert last.
                DischargeModify dischargeModify = new DischargeModify();
                dischargeModify.DropProc();
                dischargeModify.AcCodeSelectByFirmAndBillmode();
                dischargeModify.DischargeAmount();
                dischargeModify.DischargeTotal();
                dischargeModify.DischargeGetDiscount();
                dischargeModify.DischargeGetDeposit();
                dischargeModify.DischargeGetRefund();
                dischargeModify.DischargeIcdcodeSelect();
                dischargeModify.DischargeInsert();

                // DeathCertificateModify: in-patient get, then insert.
                DeathCertificateModify deathCertificateModify = new DeathCertificateModify();
                deathCertificateModify.DropProc();
                deathCertificateModify.DeathCertificateGetInpatient();
                deathCertificateModify.DeathCertificateInsert();

                // DeathCertificateSlipModify: DropProc and DeathCertificateSlip.
                DeathCertificateSlipModify deathCertificateSlipModify = new DeathCertificateSlipModify();
                deathCertificateSlipModify.DropProc();
                deathCertificateSlipModify.DeathCertificateSlip();

                // DischargeSlipModify: DropProc and DischargeSlipDetails.
                DischargeSlipModify dischargeSlipModify = new DischargeSlipModify();
                dischargeSlipModify.DropProc();
                dischargeSlipModify.DischargeSlipDetails();
                #endregion

                #region IpdModifyStructure

                #region Discharge Report Entry Modify

                // InpatientDischargeSheetModify: DropProc and InpatientAdministionFormSelect,
                // called as declared.
                InpatientDischargeSheetModify inpatientDischargeSheetModify = new InpatientDischargeSheetModify();
                inpatientDischargeSheetModify.DropProc();
                inpatientDischargeSheetModify.InpatientAdministionFormSelect();

                #endregion
                #region IpdRequisitionModify

                // IpdRequisitionModify: three alter-named calls, then BedInsert and RefInsert, all
                // before the TempIpdRequisition-named calls.
                IpdRequisitionModify ipdRequisitionModify = new IpdRequisitionModify();
                ipdRequisitionModify.DropProc();
                ipdRequisitionModify.AlterIpdRequisition();
                ipdRequisitionModify.AlterBedrack();
                ipdRequisitionModify.AlterRequisition();
                ipdRequisitionModify.BedInsert();
                ipdRequisitionModify.RefInsert();
                // Four TempIpdRequisition-named calls run before IpdRequisitionInsert; the
                // non-Temp detail and service-detail calls follow the two insert calls.
                ipdRequisitionModify.TempIpdRequisitionDetailSelect();
                ipdRequisitionModify.TempIpdRequisitionDetailNew();
                ipdRequisitionModify.TempIpdRequisitionServiceDetail();
                ipdRequisitionModify.TempIpdRequisitionDetailServiceSelect();
                ipdRequisitionModify.IpdRequisitionInsert();
                ipdRequisitionModify.IpdRequisitionInsertNew();
                ipdRequisitionModify.IpdRequisitionDetailNew();
                ipdRequisitionModify.IpdRequisitionServiceDetail();
                // IpdRequsitionPost and then DeleteFromIpdRequisition run after all insert and
                // detail calls; the four select calls come last.
                ipdRequisitionModify.IpdRequsitionPost();
                ipdRequisitionModify.DeleteFromIpdRequisition();
                ipdRequisitionModify.RequsitionDetailsSelect();
                ipdRequisitionModify.RequsitionMasterSelect();
                ipdRequisitionModify.IpdRequisitionMedicineSelect();
                ipdRequisitionModify.IpdRequisitionServiceSelect();
                #endregion
                #region IPD Supervision Section
                // DepositRefundPostLedgerModify and DischargePostLedgerModify each have a member
                // named PostLedger; each call goes to its own instance, the deposit-refund one
                // first.
                DepositRefundPostLedgerModify depositRefundPostLedgerModify = new DepositRefundPostLedgerModify();
                depositRefundPostLedgerModify.DropProc();
                depositRefundPostLedgerModify.PostLedger();

                // DischargePostLedgerModify: DropProc, then its own PostLedger, closing the nested
                // IPD regions.
                DischargePostLedgerModify dischargePostLedgerModify = new DischargePostLedgerModify();
                dischargePostLedgerModify.DropProc();
                dischargePostLedgerModify.PostLedger();
                #endregion

                #endregion

                #endregion

                #region Party Ageing 
                // PartyAgeingModify: DropProc and PartyAgeingGet.
                PartyAgeingModify partyAgeingModify = new PartyAgeingModify();
                partyAgeingModify.DropProc();
                partyAgeingModify.PartyAgeingGet();
                #endregion
                #region Stock Balance
                // StockBalanceModify: CompanyGet, then StockBalanceGet.
                StockBalanceModify stockBalanceModify = new StockBalanceModify();
                stockBalanceModify.DropProc();
                stockBalanceModify.CompanyGet();
                stockBalanceModify.StockBalanceGet();
                #endregion
                #region Free Good Analysis
                // FreeGoodAnalysisModify: DropProc and FreeGoodAnalysisGet.
                FreeGoodAnalysisModify freeGoodAnalysisModify = new FreeGoodAnalysisModify();
                freeGoodAnalysisModify.DropProc();
                freeGoodAnalysisModify.FreeGoodAnalysisGet();
                #endregion
                #region No Stock List
                // NoStockListModify: DropProc and NoStockListGet.
                NoStockListModify noStockListModify = new NoStockListModify();
                noStockListModify.DropProc();
                noStockListModify.NoStockListGet();
                #endregion
                #region Sales Return Register
                // SalesReturnRegisterModify: DropProc and SalesReturnRegisterGet.
                SalesReturnRegisterModify salesReturnRegisterModify = new SalesReturnRegisterModify();
                salesReturnRegisterModify.DropProc();
                salesReturnRegisterModify.SalesReturnRegisterGet();
                #endregion
                #region Partywise Stock Register
                // PartywiseStockRegisterModify: MdCodeGet, then a member named Get; that Get is on
                // this helper object, not the controller's own Get action.
                PartywiseStockRegisterModify partywiseStockRegisterModify = new PartywiseStockRegisterModify();
                partywiseStockRegisterModify.DropProc();
                partywiseStockRegisterModify.MdCodeGet();
                partywiseStockRegisterModify.Get();
                #endregion
                #region Stock Balance, Current Sprice

                // StockBalanceCurrentSPriceModify: StoreGet, CompanyGet, SPriceGet, SPriceGetSum;
                // CompanyGet also exists on StockBalanceModify above, and each call binds to its
                // own type.
                StockBalanceCurrentSPriceModify stockBalanceCurrentSPriceModify = new StockBalanceCurrentSPriceModify();
                stockBalanceCurrentSPriceModify.DropProc();
                stockBalanceCurrentSPriceModify.StoreGet();
                stockBalanceCurrentSPriceModify.CompanyGet();
                stockBalanceCurrentSPriceModify.SPriceGet();
                stockBalanceCurrentSPriceModify.SPriceGetSum();
                #endregion

                #region AcCodeIndex

                // AcCodeModify: four account-code and bank select calls after DropProc.
                AcCodeModify acCodeModify = new AcCodeModify();
                acCodeModify.DropProc();
                acCodeModify.AccountCodeSelectByFirm();
                acCodeModify.AccountCodePagination();
                acCodeModify.SelectBankByAcCode();
                acCodeModify.AcCodeBankSelect();
                #endregion
                #region Compnay list
                // CmpList has no Modify suffix in its type name but follows the same
                // DropProc-first pattern, then insert, update, report and delete.
                CmpList cmpList = new CmpList();
                cmpList.DropProc();
                cmpList.CompanyInsert();
                cmpList.CompanyUpdate();
                cmpList.CompanyReport();
                cmpList.CompanyDelete();
                #endregion
                #region Open Stock List

                // OpenStockListModify: DropProc and OpenStockListGet.
                OpenStockListModify openStockListModify = new OpenStockListModify();
                openStockListModify.DropProc();
                openStockListModify.OpenStockListGet();
                #endregion
                #region Open Stock Entry 

                // OpenStockEntryModify: GetProduct before OpenStockEntryInsert.
                OpenStockEntryModify openStockEntryModify = new OpenStockEntryModify();
                openStockEntryModify.DropProc();
                openStockEntryModify.GetProduct();
                openStockEntryModify.OpenStockEntryInsert();
                #endregion
                #region Stock Detail 

                // StockDetailModify: DropProc and StockDetailGet.
                StockDetailModify stockDetailModify = new StockDetailModify();
                stockDetailModify.DropProc();
                stockDetailModify.StockDetailGet();
                #endregion
                #region Stock MIS Company

                // StockMISModifyCompany: CreateTable right after DropProc, before CompanyByFirm,
                // DeleteCompanySetup and the two select calls.
                StockMISModifyCompany stockMISModifyCompany = new StockMISModifyCompany();
                stockMISModifyCompany.DropProc();
                stockMISModifyCompany.CreateTable();
                stockMISModifyCompany.CompanyByFirm();
                stockMISModifyCompany.DeleteCompanySetup();
                stockMISModifyCompany.StockMISCompanySelect();
                stockMISModifyCompany.StockMISCompanySumSelect();
                #endregion
                #region Stock MIS Product

                // StockMISModifyProduct: CreateTable, then the product select and sum select.
                StockMISModifyProduct stockMISModifyProduct = new StockMISModifyProduct();
                stockMISModifyProduct.DropProc();
                stockMISModifyProduct.CreateTable();
                stockMISModifyProduct.StockMISProductSelect();
                stockMISModifyProduct.StockMISProductSumSelect();
                #endregion
                #region Stock MIS Sector

                // StockMISModifySector has no CreateTable call, unlike its Company, Product and
                // Party siblings; it goes from DropProc straight to SectorSelect.
                StockMISModifySector stockMISModifySector = new StockMISModifySector();
                stockMISModifySector.DropProc();
                stockMISModifySector.SectorSelect();
                stockMISModifySector.StockMISSectorSelect();
                stockMISModifySector.StockMISSectorSumSelect();
                #endregion
                #region Stock MIS Party

                // StockMISModifyParty: CreateTable, the credit-party and cash-party selects, then
                // the two StockMISParty calls.
                StockMISModifyParty stockMISModifyParty = new StockMISModifyParty();
                stockMISModifyParty.DropProc();
                stockMISModifyParty.CreateTable();
                stockMISModifyParty.CreditPartySelect();
                stockMISModifyParty.CashPartySelect();
                stockMISModifyParty.StockMISPartySelect();
                stockMISModifyParty.StockMISPartySum();
                #endregion
                #region Catalogues

                // ProductSetupModify: ProductReport comes before DrugInsert, DrugUpdate and
                // DrugDelete.
                ProductSetupModify productSetupModify = new ProductSetupModify();
                productSetupModify.DropProc();
                productSetupModify.ProductReport();
                productSetupModify.DrugInsert();
                productSetupModify.DrugUpdate();
                productSetupModify.DrugDelete();
                // DrugCategorySetupModify: seven calls after DropProc; the two delete calls,
                // DrugCategorySetupDelete then NewDrugGroupDelete, are last.
                DrugCategorySetupModify drugCategorySetupModify = new DrugCategorySetupModify();
                drugCategorySetupModify.DropProc();
                drugCategorySetupModify.DrugCategoryReport();
                drugCategorySetupModify.NewDruggroupSelect();
                drugCategorySetupModify.NewDruggroupInsert();
                drugCategorySetupModify.NewDruggroupUpdate();
                drugCategorySetupModify.DrugCategorySetupReport();
                drugCategorySetupModify.DrugCategorySetupDelete();
                drugCategorySetupModify.NewDrugGroupDelete();
                #endregion
                #region PDA

                // PurchaseEntryModify: CreatetPurchdet and four alter-named calls run right after
                // DropProc, before GetOldBatch.
                PurchaseEntryModify purchaseEntryModify = new PurchaseEntryModify();
                purchaseEntryModify.DropProc();
                purchaseEntryModify.CreatetPurchdet();
                purchaseEntryModify.AlterLedger();
                purchaseEntryModify.AlterOpbal();
                purchaseEntryModify.Altertemp_GeneralLedger();
                purchaseEntryModify.Altertemp_GeneralReportLedger();
                purchaseEntryModify.GetOldBatch();
                // tPurchDetInsert, tPurchDetUpdate and GetPurchdet come before the two delete
                // calls and EdittPurchdetBySn.
                purchaseEntryModify.tPurchDetInsert();
                purchaseEntryModify.tPurchDetUpdate();
                purchaseEntryModify.GetPurchdet();
                purchaseEntryModify.DeleteAllFromtPurchdet();
                purchaseEntryModify.DeletetPurchdetBySn();
                purchaseEntryModify.EdittPurchdetBySn();
                // LedgerPost runs before PurchaseAll; GeneralLedgerReport, two selects and
                // PurchaseEntryReport follow.
                purchaseEntryModify.LedgerPost();
                purchaseEntryModify.PurchaseAll();
                purchaseEntryModify.GeneralLedgerReport();
                purchaseEntryModify.SelectPartyByAcCode();
                purchaseEntryModify.AccodeSelectbytds();
                purchaseEntryModify.PurchaseEntryReport();

                // SalesStatusModify: AlterSales right after DropProc; SalesBookModify further down
                // has its own AlterSales, called on its own instance.
                SalesStatusModify salesStatusModify = new SalesStatusModify();
                salesStatusModify.DropProc();
                salesStatusModify.AlterSales();
                salesStatusModify.UpdateSalesStatus();
                salesStatusModify.SalesDetails();
                salesStatusModify.SalrecDetails();

                //#region 

                SalesBillingModify salesBillingModify = new SalesBillingModify();
                // SalesBillingModify: CreatetempSalrec, then GetOldBatch, a name
                // PurchaseEntryModify also has, each bound to its own type.
                salesBillingModify.DropProc();
                salesBillingModify.CreatetempSalrec();
                salesBillingModify.GetOldBatch();
                // The TempSalrec-named insert, fetch insert, select, sum and two edit calls all
                // run before the three delete calls.
                salesBillingModify.TempSalrecInsert();
                salesBillingModify.TempSalrecFetchInsert();
                salesBillingModify.TempSalrecSelect();
                salesBillingModify.TempSalrecSum();
                salesBillingModify.TempSalrecEditbySn();
                salesBillingModify.TempSalrecFetchEditbySn();
                // TempsalrecDeletebysn, TempsalrecDeletebyMdcode and TempDeleteByUserid are
                // distinct members called in this order.
                salesBillingModify.TempsalrecDeletebysn();
                salesBillingModify.TempsalrecDeletebyMdcode();
                salesBillingModify.TempDeleteByUserid();
                // SalesInsertAll follows every Temp-named call; GoodSalesReport closes the group.
                salesBillingModify.SalesInsertAll();
                salesBillingModify.GoodSalesReport();
                //#endregion

                //#region "PurchaseReturn"

                PurchaseReturnModify purchaseReturnModify = new PurchaseReturnModify();
                // PurchaseReturnModify: PurchaseReturnAll, SupplierTotal, then
                // PurchaseReturnReport.
                purchaseReturnModify.DropProc();
                purchaseReturnModify.PurchaseReturnAll();
                purchaseReturnModify.SupplierTotal();
                purchaseReturnModify.PurchaseReturnReport();
                //#endregion

                //#region "Sales Return"

                SalesReturnModify salesReturnModify = new SalesReturnModify();
                // SalesReturnModify: CreateTable, then TsalretuDet insert, update, get and two
                // deletes, then SalesReturnInsertAll and SalesReturnReport.
                salesReturnModify.DropProc();
                salesReturnModify.CreateTable();
                salesReturnModify.TsalretuDetInsert();
                salesReturnModify.TsalretuDetUpdate();
                salesReturnModify.TsalretuDetGet();
                salesReturnModify.DeleteAllFromtsalretuDet();
                salesReturnModify.TsalretuDetDeleteBySn();
                salesReturnModify.SalesReturnInsertAll();
                salesReturnModify.SalesReturnReport();
                //#endregion

                //#region "Stock Adjustment Short"

                StockAdjustmentShortModify StockAdjustmentShortModify = new StockAdjustmentShortModify();
                // The local variable has the same name as its type; C# resolves member access on
                // it to the instance, so these calls work as written.
                StockAdjustmentShortModify.DropProc();
                StockAdjustmentShortModify.StockAdjustmentShortInsert();
                StockAdjustmentShortModify.StockAdjustmentShortReport();
                //#endregion

                //#region "Stock Adjustment Xcess"

                StockAdjustmentXcessModify stockAdjustmentXcessModify = new StockAdjustmentXcessModify();
                // StockAdjustmentXcessModify: CreatetAdjrec first, then StbalSelectByMdcode and
                // the tAdjrec insert, get and two deletes before StockAdjustmentXcessInsert.
                stockAdjustmentXcessModify.DropProc();
                stockAdjustmentXcessModify.CreatetAdjrec();
                stockAdjustmentXcessModify.StbalSelectByMdcode();
                stockAdjustmentXcessModify.tAdjrecinsert();
                stockAdjustmentXcessModify.tAdjrecGet();
                stockAdjustmentXcessModify.tAdjrecDeleteBySn();
                stockAdjustmentXcessModify.DeleteAllFromtAdjrec();
                stockAdjustmentXcessModify.StockAdjustmentXcessInsert();
                //#endregion

                //#region "Print MRN"
                PrintMrnModify printMrnModify = new PrintMrnModify();
                // PrintMrnModify: DropProc and PrintMRN.
                printMrnModify.DropProc();
                printMrnModify.PrintMRN();
                //#endregion

                //#region "Purchase Return Slip"
                PurchaseReturnSlipModify purchaseReturnSlipModify = new PurchaseReturnSlipModify();
                // PurchaseReturnSlipModify: DropProc and PurchaseReturnSlip.
                purchaseReturnSlipModify.DropProc();
                purchaseReturnSlipModify.PurchaseReturnSlip();
                //#endregion

                //#region "Stock Adjustment Slip"
                StockAdjustmentSlipModify stockAdjustmentSlipModify = new StockAdjustmentSlipModify();
                // StockAdjustmentSlipModify: DropProc and StockAdjustmentSlip.
                stockAdjustmentSlipModify.DropProc();
                stockAdjustmentSlipModify.StockAdjustmentSlip();
                //#endregion

                ProductRackGroupModify productRackGroupModify = new ProductRackGroupModify();
                // ProductRackGroupModify: DrugRackSelect, group update, group select, then
                // DrugRackUpdate; DrugRackMappingModify below has its own DrugRackSelect.
                productRackGroupModify.DropProc();
                productRackGroupModify.DrugRackSelect();
                productRackGroupModify.DrugRackGroupUpdate();
                productRackGroupModify.DrugRackGroupSelect();
                productRackGroupModify.DrugRackUpdate();
                // GenericModify: DrugdosesSelect, GenericGetdata, then GenericUpdate before
                // GenericInsert.
                GenericModify genericModify = new GenericModify();
                genericModify.DropProc();
                genericModify.DrugdosesSelect();
                genericModify.GenericGetdata();
                genericModify.GenericUpdate();
                genericModify.GenericInsert();
                // ProductDivisionModify: select, update, insert, in that order.
                ProductDivisionModify productDivisionModify = new ProductDivisionModify();
                productDivisionModify.DropProc();
                productDivisionModify.ProductDivisionSelect();
                productDivisionModify.ProductDivisionUpdate();
                productDivisionModify.ProductDivisionInsert();
                //End ProductDivisionModify//
                TransporterModify transporterModify = new TransporterModify();
                // TransporterModify: select, then delete.
                transporterModify.DropProc();
                transporterModify.TransporterSelect();
                transporterModify.TransporterDelete();
                // DosesSetupModify: DrugDosesDetail, then the two InsertUpdate-named calls.
                DosesSetupModify dosesSetupModify = new DosesSetupModify();
                dosesSetupModify.DropProc();
                dosesSetupModify.DrugDosesDetail();
                dosesSetupModify.DrugDosesInsertUpdate();
                dosesSetupModify.DrugDosesDetailInsertUpdate();
                // CompanywisePartyDiscountModify: insert, update, select, delete.
                CompanywisePartyDiscountModify companywisePartyDiscountModify = new CompanywisePartyDiscountModify();
                companywisePartyDiscountModify.DropProc();
                companywisePartyDiscountModify.PartyDiscountInsert();
                companywisePartyDiscountModify.PartyDiscountUpdate();
                companywisePartyDiscountModify.PartyDiscountSelect();
                companywisePartyDiscountModify.PartyDiscountDelete();
                // CashPartyModify: AcCodeSelectSearch, CashPartyEntry, then CashPartyEdit.
                CashPartyModify cashPartyModify = new CashPartyModify();
                cashPartyModify.DropProc();
                cashPartyModify.AcCodeSelectSearch();
                cashPartyModify.CashPartyEntry();
                cashPartyModify.CashPartyEdit();
                // DrugRackMappingModify: select, insert, then DeleteDrugRack.
                DrugRackMappingModify drugRackMappingModify = new DrugRackMappingModify();
                drugRackMappingModify.DropProc();
                drugRackMappingModify.DrugRackSelect();
                drugRackMappingModify.DrugRackInsert();
                drugRackMappingModify.DeleteDrugRack();
                // SalesTemplateModify: four SalesTemplateName calls, then three SalesTemplateItem
                // calls.
                SalesTemplateModify salesTemplateModify = new SalesTemplateModify();
                salesTemplateModify.DropProc();
                salesTemplateModify.SalesTemplateNameInsert();
                salesTemplateModify.SalesTemplateNameUpdate();
                salesTemplateModify.SalesTemplateNameSelect();
                salesTemplateModify.SalesTemplateNameDelete();
                salesTemplateModify.SalesTemplateItemInsert();
                salesTemplateModify.SalesTemplateItemList();
                salesTemplateModify.SalesTemplateItemDelete();
                #region ICD Code setup

                // ICDCodeSetupModify: group insert, update, delete and select, then IcdcodeSelect
                // and the code insert, update and delete, with IcdCodeSelectByGroup last.
                ICDCodeSetupModify iCDCodeSetupModify = new ICDCodeSetupModify();
                iCDCodeSetupModify.DropProc();
                iCDCodeSetupModify.IcdCodeGroupInsert();
                iCDCodeSetupModify.IcdCodeGroupUpdate();
                iCDCodeSetupModify.IcdCodeGroupDelete();
                iCDCodeSetupModify.IcdCodeGroupSelect();
                // IcdcodeSelect differs in letter case from the IcdCode-prefixed members around it
                // and is called exactly as declared.
                iCDCodeSetupModify.IcdcodeSelect();
                iCDCodeSetupModify.IcdCodeInsert();
                iCDCodeSetupModify.IcdCodeUpdate();
                iCDCodeSetupModify.IcdCodeDelete();
                iCDCodeSetupModify.IcdCodeSelectByGroup();
                #endregion

                #region PlaceOrderModify
                // PlaceOrderModify: tTenderCreate right after DropProc, then insert, select,
                // delete, update and PlaceOrderDeleteEach.
                PlaceOrderModify placeOrderModify = new PlaceOrderModify();
                placeOrderModify.DropProc();
                placeOrderModify.tTenderCreate();
                placeOrderModify.PlaceOrderInsert();
                placeOrderModify.PlaceOrderSelect();
                placeOrderModify.PlaceOrderDelete();
                placeOrderModify.PlaceOrderUpdate();
                placeOrderModify.PlaceOrderDeleteEach();
                #endregion

                #region Fill Tender
                // FillTenderModify: insert, select, balance get, then FillTenderUpdateEach; it has
                // no create-named call of its own and runs after PlaceOrderModify's tTenderCreate.
                FillTenderModify fillTenderModify = new FillTenderModify();
                fillTenderModify.DropProc();
                fillTenderModify.FillTenderInsert();
                fillTenderModify.FillTenderSelect();
                fillTenderModify.FillTenderGetBalance();
                fillTenderModify.FillTenderUpdateEach();

                #endregion

                #endregion

                #region Account/Pharmacy

                #region Purchase Book


                // PurchaseBookModify: CreateTable, insert, select, total select,
                // DeleteByUseridFromtPurchBook, then four export and report calls.
                PurchaseBookModify purchaseBookModify = new PurchaseBookModify();
                purchaseBookModify.DropProc();
                purchaseBookModify.CreateTable();
                purchaseBookModify.PurchaseBookInsert();
                purchaseBookModify.PurchaseBookSelect();
                purchaseBookModify.PurchaseBookTotalSelect();
                purchaseBookModify.DeleteByUseridFromtPurchBook();
                purchaseBookModify.PurchStockHighLowPrice();
                purchaseBookModify.PurchaseDetailExportSelect();
                purchaseBookModify.ProductwisePurchaseExport();
                purchaseBookModify.PurchaseReport();

                //#endregion


                //#region "Company Wise Purchase Summary"


                CompanywisePurchaseSummaryModify companywisePurchaseSummaryModify = new CompanywisePurchaseSummaryModify();
                // CompanywisePurchaseSummaryModify: select, then sum.
                companywisePurchaseSummaryModify.DropProc();
                companywisePurchaseSummaryModify.CompanywisePurchaseSummarySelect();
                companywisePurchaseSummaryModify.CompanywisePurchaseSummarySum();
                //#endregion

                //#region "Company Wise Purchase Summary From Purchdet"


                CompanywisePurchaseSummaryFromPurcdetModify companywisePurchaseSummaryFromPurcdetModify = new CompanywisePurchaseSummaryFromPurcdetModify();
                // CompanywisePurchaseSummaryFromPurcdetModify: get, then sum get.
                companywisePurchaseSummaryFromPurcdetModify.DropProc();
                companywisePurchaseSummaryFromPurcdetModify.CompanywisePurchaseSummaryGet();
                companywisePurchaseSummaryFromPurcdetModify.CompanywisePurchaseSummarySumGet();
                //#endregion

                //#region "Product Price Compare by Mdcode"


                ProductPriceCompareModify productPriceCompareModify = new ProductPriceCompareModify();
                // ProductPriceCompareModify: DropProc and ProductPriceCompareByMdcode.
                productPriceCompareModify.DropProc();
                productPriceCompareModify.ProductPriceCompareByMdcode();
                ////#endregion

                ////#region "Purchase Sales Export"


                PurchaseSalesExportModify purchaseSalesExportModify = new PurchaseSalesExportModify();
                // PurchaseSalesExportModify: DropProc and PurchaseSalesReportAmount.
                purchaseSalesExportModify.DropProc();
                purchaseSalesExportModify.PurchaseSalesReportAmount();
                //#endregion

                //#region "Purchase Vat Register"


                PurchaseVatRegisterModify purchaseVatRegisterModify = new PurchaseVatRegisterModify();
                // PurchaseVatRegisterModify: DropProc and PurchaseVatReport.
                purchaseVatRegisterModify.DropProc();
                purchaseVatRegisterModify.PurchaseVatReport();
                //#endregion

                //#region "Supplierwise Purchase Detail"


                SupplierwisePurchaseDetailModify supplierwisePurchaseDetailModify = new SupplierwisePurchaseDetailModify();
                // SupplierwisePurchaseDetailModify: select, then sum.
                supplierwisePurchaseDetailModify.DropProc();
                supplierwisePurchaseDetailModify.SupplierwisePurchaseDetailSelect();
                supplierwisePurchaseDetailModify.SupplierwisePurchaseDetailSum();
                //#endregion

                //#region "Supplierwise Purchase Summary"


                SupplierwisePurchaseSummaryModify supplierwisePurchaseSummaryModify = new SupplierwisePurchaseSummaryModify();
                // SupplierwisePurchaseSummaryModify: select, then sum.
                supplierwisePurchaseSummaryModify.DropProc();
                supplierwisePurchaseSummaryModify.SupplierwisePurchaseSummarySelect();
                supplierwisePurchaseSummaryModify.SupplierwisePurchaseSummarySum();
                //#endregion

                //#region Sales Book


                SalesBookModify salesBookModify = new SalesBookModify();
                // SalesBookModify: four create-named calls and then four alter-named calls run
                // before SalesBookByDateRange.
                salesBookModify.DropProc();
                // tsalesbooCreate, tsalesbCreate and tsalesbookCreate are three different member
                // names, each called once in this order.
                salesBookModify.tsalesbooCreate();
                salesBookModify.tsalesbCreate();
                salesBookModify.tsalesbookCreate();
                salesBookModify.tsalesbookReportCreate();
                // AlterSales and ReplistAlter come before tsalesbookAlter and
                // tsalesbookReportAlter, which follow the create calls for the same-named members.
                salesBookModify.AlterSales();
                salesBookModify.ReplistAlter();
                salesBookModify.tsalesbookAlter();
                salesBookModify.tsalesbookReportAlter();
                // Thirteen calls follow, from SalesBookByDateRange to SalesSummaryCopay.
                salesBookModify.SalesBookByDateRange();
                salesBookModify.SalesBookSelect();
                salesBookModify.SalesBookSumSelect();
                salesBookModify.MemberCount();
                salesBookModify.GroupWiseReport();
                salesBookModify.GroupwiseDiscountExport();
                salesBookModify.ReferervsProduct();
                salesBookModify.OrganizationSalesReportExport();
                salesBookModify.IssueCompareReport();
                salesBookModify.TokenReport();
                salesBookModify.IssueDepartmentReport();
                salesBookModify.IssueGroupwiseReport();
                salesBookModify.SalesSummaryCopay();
                //#endregion

                //#region "Datewise Sales Summary"


                DatewiseSalesSummaryModify datewiseSalesSummaryModify = new DatewiseSalesSummaryModify();
                // DatewiseSalesSummaryModify: DatewiseSalesSummarySelect, then a member named
                // UserWiseSalesSummarySum on this same object.
                datewiseSalesSummaryModify.DropProc();
                datewiseSalesSummaryModify.DatewiseSalesSummarySelect();
                datewiseSalesSummaryModify.UserWiseSalesSummarySum();
                //#endregion

                //#region "UserWise Cash Summary"


                UserwiseCashSummaryModify userwiseCashSummaryModify = new UserwiseCashSummaryModify();
                // UserwiseCashSummaryModify: DropProc and UserWiseSalesSummary.
                userwiseCashSummaryModify.DropProc();
                userwiseCashSummaryModify.UserWiseSalesSummary();
                //#endregion

                //#region "Partywise Sales Summary"


                PartywiseSalesSummaryModify partywiseSalesSummaryModify = new PartywiseSalesSummaryModify();
                // PartywiseSalesSummaryModify: DropProc and PartyWiseSalesSummary.
                partywiseSalesSummaryModify.DropProc();
                partywiseSalesSummaryModify.PartyWiseSalesSummary();
                //#endregion

                //#region "Productwise SSales By Category"


                ProductwiseSalesByCategoryModify productwiseSalesByCategoryModify = new ProductwiseSalesByCategoryModify();
                // ProductwiseSalesByCategoryModify: DropProc and SalesReportByDrugCategory.
                productwiseSalesByCategoryModify.DropProc();
                productwiseSalesByCategoryModify.SalesReportByDrugCategory();
                //#endregion

                //#region "Insuracence Sales Report"


                InsuranceSalesReportModify insuranceSalesReportModify = new InsuranceSalesReportModify();
                // InsuranceSalesReportModify: DropProc and InsuraceSalesReport, called as
                // declared.
                insuranceSalesReportModify.DropProc();
                insuranceSalesReportModify.InsuraceSalesReport();
                //#endregion

                //#region "Productwise Summary"


                ProductwiseSummaryModify productwiseSummaryModify = new ProductwiseSummaryModify();
                // ProductwiseSummaryModify: DropProc and ProductwiseSummary here; the same
                // instance is used again just below for ProductwiseSummaryDivision, with no new
                // object and no second DropProc.
                productwiseSummaryModify.DropProc();
                productwiseSummaryModify.ProductwiseSummary();
                //#endregion

                //#region "Productwise Summary By Division"


                productwiseSummaryModify.ProductwiseSummaryDivision();
                //#endregion

                //#region "Net Sales"


                NetSalesModify netSalesModify = new NetSalesModify();
                // NetSalesModify: the two NetSalesCreditCashPartyLedger calls, Pan before select.
                netSalesModify.DropProc();
                netSalesModify.NetSalesCreditCashPartyLedgerPan();
                netSalesModify.NetSalesCreditCashPartyLedgerselect();
                //#endregion

                //#region "Purchase Return Register"


                PurchaseReturnBookModify purchaseReturnBookModify = new PurchaseReturnBookModify();
                // PurchaseReturnBookModify: register, then sum.
                purchaseReturnBookModify.DropProc();
                purchaseReturnBookModify.PurchaseReturnRegister();
                purchaseReturnBookModify.PurchaseReturnRegisterSum();
                //#endregion

                //#region "Company Wise Purchase Return Summary"


                CompanywisePurchaseReturnSummaryModify companywisePurchaseReturnSummaryModify = new CompanywisePurchaseReturnSummaryModify();
                // CompanywisePurchaseReturnSummaryModify: summary, then sum.
                companywisePurchaseReturnSummaryModify.DropProc();
                companywisePurchaseReturnSummaryModify.CompanywisePurchaseReturnSummary();
                companywisePurchaseReturnSummaryModify.CompanywisePurchaseReturnSummarySum();
                //#endregion

                //#region "Company Wise Purchase Return Summary From Pretdet"


                CompanywisePurchaseReturnSummaryFromPretdetModify companywisePurchaseReturnSummaryFromPretdetModify = new CompanywisePurchaseReturnSummaryFromPretdetModify();
                // CompanywisePurchaseReturnSummaryFromPretdetModify: the two calls whose names end
                // in Predet, summary before sum.
                companywisePurchaseReturnSummaryFromPretdetModify.DropProc();
                companywisePurchaseReturnSummaryFromPretdetModify.CompanywisePurchaseReturnSummaryFromPredet();
                companywisePurchaseReturnSummaryFromPretdetModify.CompanywisePurchaseReturnSumFromPredet();
                //#endregion

                //#region "Supplier Wise Purchase Return Detail"


                SupplierwisePurchaseReturnDetailModify supplierwisePurchaseReturnDetailModify = new SupplierwisePurchaseReturnDetailModify();
                // SupplierwisePurchaseReturnDetailModify: detail, then sum.
                supplierwisePurchaseReturnDetailModify.DropProc();
                supplierwisePurchaseReturnDetailModify.SupplierwisePurchaseReturnDetail();
                supplierwisePurchaseReturnDetailModify.SupplierwisePurchaseReturnDetailSum();
                //#endregion

                //#region "Supplier Wise Purchase Return Summary"


                SupplierwisePurchaseReturnSummaryModify SupplierwisePurchaseReturnSummaryModify = new SupplierwisePurchaseReturnSummaryModify();
                // This local also shares its type's name, like the StockAdjustmentShortModify
                // local above; the calls go to the instance.
                SupplierwisePurchaseReturnSummaryModify.DropProc();
                SupplierwisePurchaseReturnSummaryModify.SupplierwisePurchaseReturnSummary();
                SupplierwisePurchaseReturnSummaryModify.SupplierwisePurchaseReturnSum();
                //#endregion

                //#region "Stock Adjustment Register"


                AdjustmentBookModify adjustmentBookModify = new AdjustmentBookModify();
                // AdjustmentBookModify: DropProc and StockAdjustmentRegister.
                adjustmentBookModify.DropProc();
                adjustmentBookModify.StockAdjustmentRegister();
                //#endregion

                //#region "Company Wise Adjustment Summary From Adjrec"


                CompanywiseAdjustmentSummaryFromAdjrecModify companywiseAdjustmentSummaryFromAdjrecModify = new CompanywiseAdjustmentSummaryFromAdjrecModify();
                // CompanywiseAdjustmentSummaryFromAdjrecModify: summary, then sum.
                companywiseAdjustmentSummaryFromAdjrecModify.DropProc();
                companywiseAdjustmentSummaryFromAdjrecModify.CompanyAdjustmentSummaryFromAdjrec();
                companywiseAdjustmentSummaryFromAdjrecModify.CompanyAdjustmentSumFromAdjrec();
                //#endregion

                //#region "Adjustment Stock List"


                AdjustmentStockListModify AdjustmentStockListModify = new AdjustmentStockListModify();
                // Another local named like its type; AdjustmentStockListReport is its only call
                // after DropProc.
                AdjustmentStockListModify.DropProc();
                AdjustmentStockListModify.AdjustmentStockListReport();
                //#endregion

                //#region "Sales Return Book"


                SalesReturnBookModify salesReturnBookModify = new SalesReturnBookModify();
                // SalesReturnBookModify: tCrnoteBookCreate, tCrNotebookReport, Altertemptable and
                // CrnoteExpiredCreate run before insert, select and sum.
                salesReturnBookModify.DropProc();
                salesReturnBookModify.tCrnoteBookCreate();
                salesReturnBookModify.tCrNotebookReport();
                salesReturnBookModify.Altertemptable();
                salesReturnBookModify.CrnoteExpiredCreate();
                salesReturnBookModify.SalesReturnBookInsert();
                salesReturnBookModify.SalesReturnBookSelect();
                salesReturnBookModify.SalesReturnBookSum();
                //#endregion

                //#region "Datewise Sales Return Summary"


                DatewiseSalesReturnSummaryModify datewiseSalesReturnSummaryModify = new DatewiseSalesReturnSummaryModify();
                // DatewiseSalesReturnSummaryModify: DateWiseSummaryCrnote, then its sum.
                datewiseSalesReturnSummaryModify.DropProc();
                datewiseSalesReturnSummaryModify.DateWiseSummaryCrnote();
                datewiseSalesReturnSummaryModify.DateWiseSummaryCrnoteSum();
                //#endregion

                //#region "User Wise Sales Retun Summary"


                UserwiseSalesReturnSummaryModify userwiseSalesReturnSummaryModify = new UserwiseSalesReturnSummaryModify();
                // UserwiseSalesReturnSummaryModify: UserWiseSummaryCrnote, then
                // SalesRetunInvoiceDetails.
                userwiseSalesReturnSummaryModify.DropProc();
                userwiseSalesReturnSummaryModify.UserWiseSummaryCrnote();
                userwiseSalesReturnSummaryModify.SalesRetunInvoiceDetails();
                //#endregion

                //#region "Partywise Sales Return Summary"


                PartywiseSalesReturnSummaryModify partywiseSalesReturnSummaryModify = new PartywiseSalesReturnSummaryModify();
                // PartywiseSalesReturnSummaryModify: DropProc and PartyWiseSummaryCrnote.
                partywiseSalesReturnSummaryModify.DropProc();
                partywiseSalesReturnSummaryModify.PartyWiseSummaryCrnote();
                //#endregion

                //#region "Userwise User Cash Summary"

                UserwiseCashSummarySelectModify userwiseCashSummarySelectModify = new UserwiseCashSummarySelectModify();
                // UserwiseCashSummarySelectModify: tempUserCashCol, insert, then sum.
                userwiseCashSummarySelectModify.DropProc();
                userwiseCashSummarySelectModify.tempUserCashCol();
                userwiseCashSummarySelectModify.UserwiseCashSummaryInsert();
                userwiseCashSummarySelectModify.UserwiseCashSummarySum();
                //#endregion

                //#region "Invoicewise Profit And Loss Report"


                InvoicewiseProfitLossModify invoicewiseProfitLossModify = new InvoicewiseProfitLossModify();
                // InvoicewiseProfitLossModify: tInvoiceProfit, insert, summary, then sum.
                invoicewiseProfitLossModify.DropProc();
                invoicewiseProfitLossModify.tInvoiceProfit();
                invoicewiseProfitLossModify.InvoicewiseProfitLossInsert();
                invoicewiseProfitLossModify.InvoicewiseProfitLossSummary();
                invoicewiseProfitLossModify.InvoicewiseProfitLossSum();
                //#endregion

                //#region "Productwise Sales"


                ProductwiseSalesModify productwiseSalesModify = new ProductwiseSalesModify();
                // ProductwiseSalesModify: summary, then sum.
                productwiseSalesModify.DropProc();
                productwiseSalesModify.ProductWiseSalesSummary();
                productwiseSalesModify.ProductWiseSalesSum();
                //#endregion

                //#region "Sales Reverse Entry"


                SalesReverseEntryModify salesReverseEntryModify = new SalesReverseEntryModify();
                // SalesReverseEntryModify: SalesEntryReverseCheck, CrNoteInsertFromSales, then
                // SalesReverseEntry, in that order.
                salesReverseEntryModify.DropProc();
                salesReverseEntryModify.SalesEntryReverseCheck();
                salesReverseEntryModify.CrNoteInsertFromSales();
                salesReverseEntryModify.SalesReverseEntry();

                //#endregion
                //#region "Cash To Teller"


                CashToTellerModify cashToTellerModify = new CashToTellerModify();
                // CashToTellerModify: CashHandOverInsert, CashToTellerInsert, then
                // CashToTellerSelect.
                cashToTellerModify.DropProc();
                cashToTellerModify.CashHandOverInsert();
                cashToTellerModify.CashToTellerInsert();
                cashToTellerModify.CashToTellerSelect();
                //#endregion

                //#region "Print Invoice"


                PrintInvoiceModify printInvoiceModify = new PrintInvoiceModify();
                // PrintInvoiceModify: DropProc and PrintInvoiceReport.
                printInvoiceModify.DropProc();
                printInvoiceModify.PrintInvoiceReport();
                //#endregion

                //#region "Cash From Cashier"


                CashFromCashierModify cashFromCashierModify = new CashFromCashierModify();
                // CashFromCashierModify: DropProc and CashFromCashier.
                cashFromCashierModify.DropProc();
                cashFromCashierModify.CashFromCashier();
                //#endregion

                //#region "Cash From Teller"


                CashFromTellerModify cashFromTellerModify = new CashFromTellerModify();
                // CashFromTellerModify: DropProc and CashFromTeller.
                cashFromTellerModify.DropProc();
                cashFromTellerModify.CashFromTeller();
                //#endregion

                //#region "Department Wise Statement"


                PharmacyDepartmentwiseStatementModify pharmacyDepartmentwiseStatementModify = new PharmacyDepartmentwiseStatementModify();
                // PharmacyDepartmentwiseStatementModify: DropProc and DepartmentwiseStatement;
                // DepartmentwiseStatementModify in the report part is a different type with its
                // own instance.
                pharmacyDepartmentwiseStatementModify.DropProc();
                pharmacyDepartmentwiseStatementModify.DepartmentwiseStatement();
                ////#endregion

                ////#region "Organization Department Summary"


                PharmacyOrganizationDepartmentSummaryModify pharmacyOrganizationDepartmentSummaryModify = new PharmacyOrganizationDepartmentSummaryModify();
                // PharmacyOrganizationDepartmentSummaryModify: summary, then sum.
                pharmacyOrganizationDepartmentSummaryModify.DropProc();
                pharmacyOrganizationDepartmentSummaryModify.OrganizationDepartmentSummary();
                pharmacyOrganizationDepartmentSummaryModify.OrganizationDepartmentSum();
                //#endregion

                //#region "Organization Member Statement"


                PharmacyOrganizationMemberStatementModify pharmacyOrganizationMemberStatementModify = new PharmacyOrganizationMemberStatementModify();
                // PharmacyOrganizationMemberStatementModify: member statement summary, then
                // OrganizationStatementSelect, a name the next helper also has.
                pharmacyOrganizationMemberStatementModify.DropProc();
                pharmacyOrganizationMemberStatementModify.OrganizationMemberStatementSummary();
                pharmacyOrganizationMemberStatementModify.OrganizationStatementSelect();

                //#endregion
                //#region "Organization Statement"


                PharmacyOrganizationStatementModify pharmacyOrganizationStatementModify = new PharmacyOrganizationStatementModify();
                // PharmacyOrganizationStatementModify: DropProc and its own
                // OrganizationStatementSelect.
                pharmacyOrganizationStatementModify.DropProc();
                pharmacyOrganizationStatementModify.OrganizationStatementSelect();
                //#endregion

                //#region "Organization Statement Summary"
                PharmacyOrganizationStatementSummaryModify pharmacyOrganizationStatementSummaryModify = new PharmacyOrganizationStatementSummaryModify();
                // PharmacyOrganizationStatementSummaryModify: summary, then sum.
                pharmacyOrganizationStatementSummaryModify.DropProc();
                pharmacyOrganizationStatementSummaryModify.OrganizationStatementSummary();
                pharmacyOrganizationStatementSummaryModify.OrganizationStatementSum();
                //#endregion

                //#region "Service Centre Report"
                PharmacyServiceCentreReportModify pharmacyServiceCentreReportModify = new PharmacyServiceCentreReportModify();
                // PharmacyServiceCentreReportModify: DropProc and ServiceCentreReport.
                pharmacyServiceCentreReportModify.DropProc();
                pharmacyServiceCentreReportModify.ServiceCentreReport();
                //#endregion

                //#region "Areawise Cash Receipt Summary"


                AreawiseCashReceiptSummaryModify AreawiseCashReceiptSummaryModify = new AreawiseCashReceiptSummaryModify();
                // Local named like its type; AreawiseCashReceiptSummary runs before
                // AreawiseCashReceiptSum.
                AreawiseCashReceiptSummaryModify.DropProc();
                AreawiseCashReceiptSummaryModify.AreawiseCashReceiptSummary();
                AreawiseCashReceiptSummaryModify.AreawiseCashReceiptSum();
                //#endregion

                //#region "Cash Receipt Book"


                CashReceiptBookModify cashReceiptBookModify = new CashReceiptBookModify();
                // CashReceiptBookModify: tRbookCreate before insert, summary and sum.
                cashReceiptBookModify.DropProc();
                cashReceiptBookModify.tRbookCreate();
                cashReceiptBookModify.CashReceiptBookInsert();
                cashReceiptBookModify.CashReceiptBookSummary();
                cashReceiptBookModify.CashReceiptBookSum();
                //#endregion

                //#region "Datewise Cash Receipt Summary"


                DatewiseCashReceiptSummaryModify datewiseCashReceiptSummaryModify = new DatewiseCashReceiptSummaryModify();
                // DatewiseCashReceiptSummaryModify: summary, then sum.
                datewiseCashReceiptSummaryModify.DropProc();
                datewiseCashReceiptSummaryModify.DatewiseCashReceiptSummary();
                datewiseCashReceiptSummaryModify.DatewiseCashReceiptSum();
                //#endregion

                //#region "Partywise Cash Receipt Detail"


                PartywiseCashReceiptDetailModify partywiseCashReceiptDetailModify = new PartywiseCashReceiptDetailModify();
                // PartywiseCashReceiptDetailModify: details, then details sum.
                partywiseCashReceiptDetailModify.DropProc();
                partywiseCashReceiptDetailModify.PartywiseCashReceiptDetails();
                partywiseCashReceiptDetailModify.PartywiseCashReceiptDetailsSum();
                //#endregion

                //#region "Partywise Cash Receipt Summary"


                PartywiseCashReceiptSummaryModify partywiseCashReceiptSummaryModify = new PartywiseCashReceiptSummaryModify();
                // PartywiseCashReceiptSummaryModify: DropProc and PartwiseCashReceiptSummary,
                // called as declared.
                partywiseCashReceiptSummaryModify.DropProc();
                partywiseCashReceiptSummaryModify.PartwiseCashReceiptSummary();
                //#endregion

                //#region "Salesman Cash Report"


                SalesmanCashReportModify salesmanCashReportModify = new SalesmanCashReportModify();
                // SalesmanCashReportModify: DropProc and SalesmanCashReport.
                salesmanCashReportModify.DropProc();
                salesmanCashReportModify.SalesmanCashReport();
                //#endregion

                //#region "Userwise Cash Receipt Summary"


                UserwiseCashReceiptSummaryModify userwiseCashReceiptSummaryModify = new UserwiseCashReceiptSummaryModify();
                // UserwiseCashReceiptSummaryModify: DropProc and UserwiseCashReceiptSummary.
                userwiseCashReceiptSummaryModify.DropProc();
                userwiseCashReceiptSummaryModify.UserwiseCashReceiptSummary();
                //#endregion

                //#region "Areawise Draft Receipt Summary"


                AreawiseDraftReceiptSummaryModify areawiseDraftReceiptSummaryModify = new AreawiseDraftReceiptSummaryModify();
                // AreawiseDraftReceiptSummaryModify: summary, then sum, the same shape as the
                // areawise cash-receipt group.
                areawiseDraftReceiptSummaryModify.DropProc();
                areawiseDraftReceiptSummaryModify.AreawiseDraftReceiptSummary();
                areawiseDraftReceiptSummaryModify.AreawiseDraftReceiptSum();
                //#endregion

                //#region "Draft Receipt Book"


                DraftReceiptBookModify draftReceiptBookModify = new DraftReceiptBookModify();
                // DraftReceiptBookModify: tDraftsBookCreate before insert, summary and sum.
                draftReceiptBookModify.DropProc();
                draftReceiptBookModify.tDraftsBookCreate();
                draftReceiptBookModify.DraftReceiptBookInsert();
                draftReceiptBookModify.DraftReceiptBookSummary();
                draftReceiptBookModify.DraftReceiptBookSum();
                //#endregion

                //#region "Datewise Draft Receipt Summary"


                DatewiseDraftReceiptSummaryModify datewiseDraftReceiptSummaryModify = new DatewiseDraftReceiptSummaryModify();
                // DatewiseDraftReceiptSummaryModify: summary, then sum.
                datewiseDraftReceiptSummaryModify.DropProc();
                datewiseDraftReceiptSummaryModify.DatewiseDraftReceiptSummary();
                datewiseDraftReceiptSummaryModify.DatewiseDraftReceiptSum();
                //#endregion

                //#region "Partywise Draft Receipt Detail"


                PartywiseDraftReceiptDetailModify partywiseDraftReceiptDetailModify = new PartywiseDraftReceiptDetailModify();
                // PartywiseDraftReceiptDetailModify: DropProc and
                // PartywiseDraftReceiptDetailSummary.
                partywiseDraftReceiptDetailModify.DropProc();
                partywiseDraftReceiptDetailModify.PartywiseDraftReceiptDetailSummary();
                //#endregion

                //#region "Partywise Draft Receipt Summary"


                PartywiseDraftReceiptSummaryModify partywiseDraftReceiptSummaryModify = new PartywiseDraftReceiptSummaryModify();
                // PartywiseDraftReceiptSummaryModify: DropProc and PartywiseDraftReceiptSummary.
                partywiseDraftReceiptSummaryModify.DropProc();
                partywiseDraftReceiptSummaryModify.PartywiseDraftReceiptSummary();
                //#endregion

                //#region "Userwise Draft Receipt Summary"


                UserwiseDraftReceiptSummaryModify userwiseDraftReceiptSummaryModify = new UserwiseDraftReceiptSummaryModify();
                // UserwiseDraftReceiptSummaryModify: DropProc and UserwiseDraftReceiptSummary.
                userwiseDraftReceiptSummaryModify.DropProc();
                userwiseDraftReceiptSummaryModify.UserwiseDraftReceiptSummary();
                //#endregion

                //#region "Areawise Debit Notesummary"


                AreawiseDebitNotesummaryModify areawiseDebitNotesummaryModify = new AreawiseDebitNotesummaryModify();
                // AreawiseDebitNotesummaryModify: summary, then sum.
                areawiseDebitNotesummaryModify.DropProc();
                areawiseDebitNotesummaryModify.AreawiseDebitNoteSummary();
                areawiseDebitNotesummaryModify.AreawiseDebitNoteSum();
                //#endregion

                //#region "Debit Note Book"


                DebitNoteBookModify debitNoteBookModify = new DebitNoteBookModify();
                // DebitNoteBookModify: DebitNoteBook, then DebitNoteBookSum, with no create-named
                // call before them, unlike the cash- and draft-receipt book groups.
                debitNoteBookModify.DropProc();
                debitNoteBookModify.DebitNoteBook();
                debitNoteBookModify.DebitNoteBookSum();
                ////#endregion

                ////#region "Datewise Debit Note Summary"


                DatewiseDebitNoteSummaryModify datewiseDebitNoteSummaryModify = new DatewiseDebitNoteSummaryModify();
                // DatewiseDebitNoteSummaryModify: summary, then sum.
                datewiseDebitNoteSummaryModify.DropProc();
                datewiseDebitNoteSummaryModify.DatewiseDebitNoteSummary();
                datewiseDebitNoteSummaryModify.DatewiseDebitNoteSum();
                ////#endregion

                ////#region "Partywise Debit Note Detail"


                PartywiseDebitNoteDetailModify partywiseDebitNoteDetailModify = new PartywiseDebitNoteDetailModify();
                // PartywiseDebitNoteDetailModify: DropProc and PartywiseDebitNoteDetail.
                partywiseDebitNoteDetailModify.DropProc();
                partywiseDebitNoteDetailModify.PartywiseDebitNoteDetail();
                ////#endregion

                ////#region "Partywise Debit Note Summary"


                PartywiseDebitNoteSummaryModify partywiseDebitNoteSummaryModify = new PartywiseDebitNoteSummaryModify();
                // PartywiseDebitNoteSummaryModify: DropProc and PartywiseDebitNoteSummary.
                partywiseDebitNoteSummaryModify.DropProc();
                partywiseDebitNoteSummaryModify.PartywiseDebitNoteSummary();
                ////#endregion

                ////#region "Userwise Debit Note Summary"

                UserwiseDebitNoteSummaryModify userwiseDebitNoteSummaryModify = new UserwiseDebitNoteSummaryModify();
                // UserwiseDebitNoteSummaryModify: DropProc and UserwiseDebitNoteSummary.
                userwiseDebitNoteSummaryModify.DropProc();
                userwiseDebitNoteSummaryModify.UserwiseDebitNoteSummary();
                ////#endregion

                ////#region "Areawise Credit Notesummary"


                AreawiseCreditNotesummaryModify areawiseCreditNotesummaryModify = new AreawiseCreditNotesummaryModify();
                // AreawiseCreditNotesummaryModify: summary, then sum.
                areawiseCreditNotesummaryModify.DropProc();
                areawiseCreditNotesummaryModify.AreawiseCreditNoteSummary();
                areawiseCreditNotesummaryModify.AreawiseCreditNoteSum();
                ////#endregion

                ////#region "Credit Note Book"


                CreditNoteBookModify creditNoteBookModify = new CreditNoteBookModify();
                // CreditNoteBookModify: AlterCreditNote, AlterTable and AlterTableCrnote run
                // before insert, summary and sum.
                creditNoteBookModify.DropProc();
                creditNoteBookModify.AlterCreditNote();
                creditNoteBookModify.AlterTable();
                creditNoteBookModify.AlterTableCrnote();
                creditNoteBookModify.CreditNoteBookInsert();
                creditNoteBookModify.CreditNoteBookSummary();
                creditNoteBookModify.CreditNoteBookSum();
                ////#endregion

                ////#region "Datewise Credit Note Summary"

                DatewiseCreditNoteSummaryModify datewiseCreditNoteSummaryModify = new DatewiseCreditNoteSummaryModify();
                // DatewiseCreditNoteSummaryModify: summary, then sum.
                datewiseCreditNoteSummaryModify.DropProc();
                datewiseCreditNoteSummaryModify.DatewiseCreditNoteSummary();
                datewiseCreditNoteSummaryModify.DatewiseCreditNoteSum();
                ////#endregion

                ////#region "Partywise Credit Note Detail"


                PartywiseCreditNoteDetailModify partywiseCreditNoteDetailModify = new PartywiseCreditNoteDetailModify();
                // PartywiseCreditNoteDetailModify: DropProc and PartywiseCreditNoteDetail.
                partywiseCreditNoteDetailModify.DropProc();
                partywiseCreditNoteDetailModify.PartywiseCreditNoteDetail();
                ////#endregion

                ////#region "Partywise Credit Note Summary"

                PartywiseCreditNoteSummaryModify partywiseCreditNoteSummaryModify = new PartywiseCreditNoteSummaryModify();
                // PartywiseCreditNoteSummaryModify: DropProc and PartywiseCreditNoteSummary.
                partywiseCreditNoteSummaryModify.DropProc();
                partywiseCreditNoteSummaryModify.PartywiseCreditNoteSummary();
                ////#endregion

                ////#region "Userwise Credit Note Summary"


                UserwiseCreditNoteSummaryModify userwiseCreditNoteSummaryModify = new UserwiseCreditNoteSummaryModify();
                // UserwiseCreditNoteSummaryModify: DropProc and UserwiseCreditNoteSummary, the
                // last of the credit-note report groups.
                userwiseCreditNoteSummaryModify.DropProc();
                userwiseCreditNoteSummaryModify.UserwiseCreditNoteSummary();
                ////#endregion

                ////#region "Debtor Account"
                DebitNoteEntryModify debitNoteEntryModify = new DebitNoteEntryModify();
                // DebitNoteEntryModify: JmasterInsert before DebitNoteEntry.
                debitNoteEntryModify.DropProc();
                debitNoteEntryModify.JmasterInsert();
                debitNoteEntryModify.DebitNoteEntry();
                ////#endregion

                ////#region "Cash Receipt Entry"


                CashReceiptEntryModify cashReceiptEntryModify = new CashReceiptEntryModify();
                // CashReceiptEntryModify: NarationSelect, PartyBalance, then CashReceiptEntry.
                cashReceiptEntryModify.DropProc();
                cashReceiptEntryModify.NarationSelect();
                cashReceiptEntryModify.PartyBalance();
                cashReceiptEntryModify.CashReceiptEntry();
                ////#endregion

                ////#region "Draft Receipt Entry"


                DraftReceiptEntryModify draftReceiptEntryModify = new DraftReceiptEntryModify();
                // DraftReceiptEntryModify: DropProc and DraftsReceiptEntry.
                draftReceiptEntryModify.DropProc();
                draftReceiptEntryModify.DraftsReceiptEntry();
                ////#endregion

                ////#region "Credit Note Entry"


                CreditNoteEntryModify creditNoteEntryModify = new CreditNoteEntryModify();
                // CreditNoteEntryModify: DropProc and CreditNoteEntry.
                creditNoteEntryModify.DropProc();
                creditNoteEntryModify.CreditNoteEntry();
                ////#endregion

                ////#region "Cash Receipt Edit"


                CashReceiptEditModify cashReceiptEditModify = new CashReceiptEditModify();
                // CashReceiptEditModify: balance, update, then delete.
                cashReceiptEditModify.DropProc();
                cashReceiptEditModify.CashReceiptBalance();
                cashReceiptEditModify.CashReceiptUpdate();
                cashReceiptEditModify.CashReceiptDelete();
                ////#endregion

                ////#region "Draft Receipt Edit"


                DraftReceiptEditModify draftReceiptEditModify = new DraftReceiptEditModify();
                // DraftReceiptEditModify: display, update, then delete; the debit-note and
                // credit-note edit groups below follow the same shape.
                draftReceiptEditModify.DropProc();
                draftReceiptEditModify.DraftReceiptEditDisplay();
                draftReceiptEditModify.DraftReceiptUpdate();
                draftReceiptEditModify.DraftReceiptDelete();
                ////#endregion

                ////#region "Debit Note Edit"


                DebitNoteEditModify debitNoteEditModify = new DebitNoteEditModify();
                // DebitNoteEditModify: display, update, then delete.
                debitNoteEditModify.DropProc();
                debitNoteEditModify.DebitNoteEditDisplay();
                debitNoteEditModify.DebitNoteUpdate();
                debitNoteEditModify.DebitNoteDelete();
                ////#endregion

                ////#region "Credit Note Edit"


                CreditNoteEditModify creditNoteEditModify = new CreditNoteEditModify();
                // CreditNoteEditModify: display, update, then delete.
                creditNoteEditModify.DropProc();
                creditNoteEditModify.CreditNoteEditDisplay();
                creditNoteEditModify.CreditNoteUpdate();
                creditNoteEditModify.CreditNoteDelete();
                ////#endregion

                ////#region "Cash Collection"
                CashCollectionModify cashCollectionModify = new CashCollectionModify();
                // CashCollectionModify: DropProc and CashCollectionReport.
                cashCollectionModify.DropProc();
                cashCollectionModify.CashCollectionReport();
                ////#endregion

                ////#region "Debtor List"


                DebtorListModify debtorListModify = new DebtorListModify();
                // DebtorListModify: CreatetDebtorlist, insert, summary, then sum.
                debtorListModify.DropProc();
                debtorListModify.CreatetDebtorlist();
                debtorListModify.DebtorListInsert();
                debtorListModify.DebtorListSummary();
                debtorListModify.DebtorListSum();
                ////#endregion

                ////#region "Debtor List1"


                DebtorList1Modify debtorList1Modify = new DebtorList1Modify();
                // DebtorList1Modify: tSubledCreate and tledgerCreate before DebtorList1Insertion,
                // summary and sum.
                debtorList1Modify.DropProc();
                debtorList1Modify.tSubledCreate();
                debtorList1Modify.tledgerCreate();
                debtorList1Modify.DebtorList1Insertion();
                debtorList1Modify.DebtorList1Summary();
                debtorList1Modify.DebtorList1Sum();
                ////#endregion

                ////#region "General Ledger"

                //#region "Suppliers Ageing"


                SuppliersAgeingModify suppliersAgeingModify = new SuppliersAgeingModify();
                // SuppliersAgeingModify: SupplierAgeingsInsert, then the summary.
                suppliersAgeingModify.DropProc();
                suppliersAgeingModify.SupplierAgeingsInsert();
                suppliersAgeingModify.SupplierAgeingsSummary();
                //#endregion

                //#endregion

                //#region "Inventory"

                //#region "Stock Register"


                StockRegisterModify stockRegisterModify = new StockRegisterModify();
                // StockRegisterModify: tStkRegCreate, insert, summary, then sum.
                stockRegisterModify.DropProc();
                stockRegisterModify.tStkRegCreate();
                stockRegisterModify.StockRegisterInsert();
                stockRegisterModify.StockRegisterSummary();
                stockRegisterModify.StockRegisterSum();
                //#endregion

                //#region "Stock Sales Summary"


                StockSalesSummaryModify stockSalesSummaryModify = new StockSalesSummaryModify();
                // StockSalesSummaryModify: StockSalesSummary is called before StockSalesInsert
                // here, and StockSummaryPriceUpdate comes last.
                stockSalesSummaryModify.DropProc();
                stockSalesSummaryModify.StockSalesSummary();
                stockSalesSummaryModify.StockSalesInsert();
                stockSalesSummaryModify.StockSummaryPriceUpdate();
                //#endregion

                //#region "Maximum Sales"


                MaximumSalesModify maximumSalesModify = new MaximumSalesModify();
                // MaximumSalesModify: DropProc and MaximumSalesReport.
                maximumSalesModify.DropProc();
                maximumSalesModify.MaximumSalesReport();
                //#endregion

                //#region "Stock Analysis"

                //#region "Stock Below Limit"


                StockBelowLimitModify stockBelowLimitModify = new StockBelowLimitModify();
                // StockBelowLimitModify: DropProc and StockkBelowReport, called as declared.
                stockBelowLimitModify.DropProc();
                stockBelowLimitModify.StockkBelowReport();
                //#endregion

                //#region "Near Expiry Product"


                NearExpiryProductModify nearExpiryProductModify = new NearExpiryProductModify();
                // NearExpiryProductModify: list, then sum.
                nearExpiryProductModify.DropProc();
                nearExpiryProductModify.NearExpiryProductList();
                nearExpiryProductModify.NearExpiryProductSum();
                //#endregion

                //#region "Non Slow Moving Product"


                NonSlowMovingProductModify nonSlowMovingProductModify = new NonSlowMovingProductModify();
                // NonSlowMovingProductModify: DropProc and NonSlowMovingProduct.
                nonSlowMovingProductModify.DropProc();
                nonSlowMovingProductModify.NonSlowMovingProduct();
                //#endregion

                //#region "Free Goods Monthly Sales"


                FreeGoodsMonthlySalesModify freeGoodsMonthlySalesModify = new FreeGoodsMonthlySalesModify();
                // FreeGoodsMonthlySalesModify: DropProc and FreeGoodsMonthlySalesList.
                freeGoodsMonthlySalesModify.DropProc();
                freeGoodsMonthlySalesModify.FreeGoodsMonthlySalesList();
                //#endregion
                //#endregion


                //#region "Stock Balance"

                //#region "Stock Balanace all with TranId"

                StockBalanaceAllwithTranIdModify stockBalanaceAllwithTranIdModify = new StockBalanaceAllwithTranIdModify();
                // StockBalanaceAllwithTranIdModify: tStockAllCreate, insert, summary, SummaryEach,
                // then Export and Export1.
                stockBalanaceAllwithTranIdModify.DropProc();
                stockBalanaceAllwithTranIdModify.tStockAllCreate();
                stockBalanaceAllwithTranIdModify.StockBalanaceAllWithTranIdInsert();
                stockBalanaceAllwithTranIdModify.StockBalanaceAllWithTranIdSummary();
                stockBalanaceAllwithTranIdModify.StockBalanaceAllWithTranIdSummaryEach();
                stockBalanaceAllwithTranIdModify.StockBalanaceAllWithTranIdExport();
                stockBalanaceAllwithTranIdModify.StockBalanaceAllWithTranIdExport1();
                //#endregion

                //#region "Rackwise Stockk Balance"


                RackwiseStockBalanceModify rackwiseStockBalanceModify = new RackwiseStockBalanceModify();
                // RackwiseStockBalanceModify: tStbalReportCreate, StockListByRackId, insert,
                // summary, then sum.
                rackwiseStockBalanceModify.DropProc();
                rackwiseStockBalanceModify.tStbalReportCreate();
                rackwiseStockBalanceModify.StockListByRackId();
                rackwiseStockBalanceModify.StockBalanceInsert();
                rackwiseStockBalanceModify.StockBalanceSummary();
                rackwiseStockBalanceModify.StockBalanceSum();
                //#endregion

                //#region "Itemwise Department Stock"


                ItemwiseDepartmentStockModify itemwiseDepartmentStockModify = new ItemwiseDepartmentStockModify();
                // ItemwiseDepartmentStockModify: tDepartItemReportCreate, insert, then summary.
                itemwiseDepartmentStockModify.DropProc();
                itemwiseDepartmentStockModify.tDepartItemReportCreate();
                itemwiseDepartmentStockModify.ItemwiseDepartmentStockInsert();
                itemwiseDepartmentStockModify.ItemwiseDepartmentStockSummary();
                //#endregion

                #endregion

                #region Catalogue_Account
                ///Accout Code setup
                AccountCodeSetupModify accountCodeSetupModify = new AccountCodeSetupModify();
                // AccountCodeSetupModify: insert, update and delete, then GetCategory and four
                // account-code selects, with AcCodeInsertUpdate last.
                accountCodeSetupModify.DropProc();
                accountCodeSetupModify.AcCodeInsert();
                accountCodeSetupModify.AcCodeUpdate();
                accountCodeSetupModify.AcCodeDelete();
                accountCodeSetupModify.GetCategory();
                accountCodeSetupModify.AcCodeSelectByItem();
                accountCodeSetupModify.AccodeSelectbygroupCode();
                accountCodeSetupModify.AccodeSelectSelector();
                accountCodeSetupModify.AccodeSelectDepreciationAndMaintenance();
                accountCodeSetupModify.AcCodeInsertUpdate();
                #region Naration
                ///Accout NArationModify
                NarationModify narationModify = new NarationModify();
                // NarationModify: insert, update, then delete.
                narationModify.DropProc();
                narationModify.NarationInsert();
                narationModify.NarationUpdate();
                narationModify.NarationDelete();
                #endregion
                ///Group Code Setup
                GroupCodeSetupModify groupCodeSetupModify = new GroupCodeSetupModify();
                // GroupCodeSetupModify: insert, update, select, GrCodeInsertSelect and the DbClick
                // report, with GrCodeDelete last.
                groupCodeSetupModify.DropProc();
                groupCodeSetupModify.GrCodeInsert();
                groupCodeSetupModify.GrCodeUpdate();
                groupCodeSetupModify.GrCodeSelect();
                groupCodeSetupModify.GrCodeInsertSelect();
                groupCodeSetupModify.GrcodeDbClickReport();
                groupCodeSetupModify.GrCodeDelete();
                ///Sub group setup
                SubGroupCodeSetupModify subGroupCodeSetupModify = new SubGroupCodeSetupModify();
                // SubGroupCodeSetupModify: DropProc and SbCodeInsertSelect; SbCodeGet on
                // ServicePanelSetupModify is a different member on a different type.
                subGroupCodeSetupModify.DropProc();
                subGroupCodeSetupModify.SbCodeInsertSelect();
                ///CardList
                CardListModify cardListModify = new CardListModify();
                // CardListModify: insert, then CardlistSelect.
                cardListModify.DropProc();
                cardListModify.CardListInsert();
                cardListModify.CardlistSelect();

                // OpeningBalanceEntryModify: insert, update, two selects, debit, credit, then
                // delete.
                OpeningBalanceEntryModify openingBalanceEntryModify = new OpeningBalanceEntryModify();
                openingBalanceEntryModify.DropProc();
                openingBalanceEntryModify.OpbalInsert();
                openingBalanceEntryModify.OpbalUpdate();
                openingBalanceEntryModify.OpbalSelect();
                openingBalanceEntryModify.OpbalSelectbyfirmandbalance();
                openingBalanceEntryModify.OpbalDebit();
                openingBalanceEntryModify.OpbalCredit();
                openingBalanceEntryModify.OpbalDelete();
                // SectorModify: insert, then update.
                SectorModify sectorModify = new SectorModify();
                sectorModify.DropProc();
                sectorModify.SectorInsert();
                sectorModify.SectorUpdate();
                // SalesmanModify: insert, update, then get.
                SalesmanModify salesmanModify = new SalesmanModify();
                salesmanModify.DropProc();
                salesmanModify.SalesmanInsert();
                salesmanModify.SalesmanUpdate();
                salesmanModify.SalesmanGet();
                // PurchaseTermSetupModify: DropProc and PurchaseTermSelect.
                PurchaseTermSetupModify purchaseTermSetupModify = new PurchaseTermSetupModify();
                purchaseTermSetupModify.DropProc();
                purchaseTermSetupModify.PurchaseTermSelect();

                #endregion
                #endregion

                #region IpdModifyStructure
                ///In Patient Cash Receipt Refund

                InPatientCashReceiptRefundModify inPatientCashReceiptRefundModify = new InPatientCashReceiptRefundModify();
                // InPatientCashReceiptRefundModify: DropProc and InPatientCashReceiptRefundInsert.
                inPatientCashReceiptRefundModify.DropProc();
                inPatientCashReceiptRefundModify.InPatientCashReceiptRefundInsert();

                ///IPD Consumption Report

                IPDConsumptionReportModify iPDConsumptionReportModify = new IPDConsumptionReportModify();
                // IPDConsumptionReportModify: AlterPartyvsprod before insert, summary and sum.
                iPDConsumptionReportModify.DropProc();
                iPDConsumptionReportModify.AlterPartyvsprod();
                iPDConsumptionReportModify.IPDConsumptionReportInsert();
                iPDConsumptionReportModify.IPDConsumptionReportSummary();
                iPDConsumptionReportModify.IPDConsumptionReportSum();

                ///Discharge Cancel

                DischargeCancelModify dischargeCancelModify = new DischargeCancelModify();
                // DischargeCancelModify: DropProc and DischargeCancel.
                dischargeCancelModify.DropProc();
                dischargeCancelModify.DischargeCancel();

                // WardvsItemReportModify is created right after DischargeCancelModify with no
                // blank line; DrugSelect runs before WardSelect.
                WardvsItemReportModify wardvsItemReportModify = new WardvsItemReportModify();
                wardvsItemReportModify.DropProc();
                wardvsItemReportModify.DrugSelect();
                wardvsItemReportModify.WardSelect();
                #endregion


                #region WEB 
                // WebModify is a different type from the WebMenuModify used at the start; thirteen
                // calls follow its DropProc.
                WebModify webModify = new WebModify();
                webModify.DropProc();
                webModify.UserRoles();
                webModify.SelectRefererBySpid();
                webModify.GetWebReferer();
                webModify.GetWebSpeciality();
                webModify.SpecialityPublished();
                webModify.RefererPublished();
                webModify.DeletePageContent();
                webModify.DeletePhoto();
                // Settings runs before SettingsGet, SettingInsert, SettingUpdate and
                // SettingPublishedToggle.
                webModify.Settings();
                webModify.SettingsGet();
                webModify.SettingInsert();
                webModify.SettingUpdate();
                webModify.SettingPublishedToggle();

                #endregion
                #region Lab

                // DatatypeModify: Datatype insert and update before Datatype1 insert and update.
                DatatypeModify datatypeModify = new DatatypeModify();
                datatypeModify.DropProc();
                datatypeModify.DatatypeInsert();
                datatypeModify.DatatypeUpdate();
                datatypeModify.Datatype1Insert();
                datatypeModify.Datatype1Update();

                // LabTestDetailModify runs after DatatypeModify: ServiceSelectForLab, the two
                // datatype selects, then the lab detail get, insert and update.
                LabTestDetailModify labTestDetailModify = new LabTestDetailModify();
                labTestDetailModify.DropProc();
                labTestDetailModify.ServiceSelectForLab();
                labTestDetailModify.DatatypeSelect();
                labTestDetailModify.Datatype1Select();
                labTestDetailModify.LabDetailGet();
                labTestDetailModify.LabDetailInsert();
                labTestDetailModify.LabDetailUpdate();
                #endregion
                #region Report_Modify
                #region RegistrationReport
                // RegistrationReportModify: RegReport, two RegistraionSelectById variants, two
                // insurance variants, then RegistrationPatient; each Web-suffixed call follows its
                // plain counterpart.
                RegistrationReportModify registrationReportModify = new RegistrationReportModify();
                registrationReportModify.DropProc();
                registrationReportModify.RegReport();
                registrationReportModify.RegistraionSelectById();
                registrationReportModify.RegistraionSelectByIdWeb();
                registrationReportModify.InsuranceRegistrationSelectById();
                registrationReportModify.InsuranceRegistrationSelectByIdWeb();
                registrationReportModify.RegistrationPatient();
                #endregion
                #region SalesSummaryReport
                // SalesSummayModify: three get calls, then the time-wise report.
                SalesSummayModify salesSummayModify = new SalesSummayModify();
                salesSummayModify.DropProc();
                salesSummayModify.SalesSummOpdBillGet();
                salesSummayModify.SalesDiscSumGet();
                salesSummayModify.SalesSummAmtGet();
                salesSummayModify.SalesSummaryTimeWiseReport();
                #endregion
                #region OpdSalesSummaryReport
                // OpdSalesSummaryModify: get, then total.
                OpdSalesSummaryModify opdSalesSummaryModify = new OpdSalesSummaryModify();
                opdSalesSummaryModify.DropProc();
                opdSalesSummaryModify.OpdSalesGet();
                opdSalesSummaryModify.OpdSalesGetTotal();
                #endregion
                #region ServicewiseSalesSummaryReport
                // ServicewiseSalesSummaryModify: get, sum, due, summary report, detail report,
                // then export.
                ServicewiseSalesSummaryModify servicewiseSalesSummaryModify = new ServicewiseSalesSummaryModify();
                servicewiseSalesSummaryModify.DropProc();
                servicewiseSalesSummaryModify.ServwiseSalesGet();
                servicewiseSalesSummaryModify.ServwiseSalesGetSum();
                servicewiseSalesSummaryModify.ServwiseSalesGetDue();
                servicewiseSalesSummaryModify.ServicewiseSalesSummaryReport();
                servicewiseSalesSummaryModify.ServicewiseDetailReport();
                servicewiseSalesSummaryModify.ExportDetailsReport();
                #endregion
                #region ServiceDivisionwiseSalesSummaryReport
                // ServiceDivisionwiseSalesSummaryModify: five calls after DropProc, ending with
                // ServmangeOpdrecCheck.
                ServiceDivisionwiseSalesSummaryModify serviceDivisionwiseSalesSummaryModify = new ServiceDivisionwiseSalesSummaryModify();
                serviceDivisionwiseSalesSummaryModify.DropProc();
                serviceDivisionwiseSalesSummaryModify.ServDivSalesGet();
                serviceDivisionwiseSalesSummaryModify.ServDivSalesGetSum();
                serviceDivisionwiseSalesSummaryModify.ServiceDivisionWiseDbClick();
                serviceDivisionwiseSalesSummaryModify.ServiceDivisionWiseExportReport();
                serviceDivisionwiseSalesSummaryModify.ServmangeOpdrecCheck();
                #endregion
                #region ServiceDivisionwiseSalesSummaryReportForLab
                // ServiceDivisionwiseSalesSummaryForLabModify: tInvoiceDetailCreate before the
                // three ForLab-named calls.
                ServiceDivisionwiseSalesSummaryForLabModify serviceDivisionwiseSalesSummaryForLabModify = new ServiceDivisionwiseSalesSummaryForLabModify();
                serviceDivisionwiseSalesSummaryForLabModify.DropProc();
                serviceDivisionwiseSalesSummaryForLabModify.tInvoiceDetailCreate();
                serviceDivisionwiseSalesSummaryForLabModify.ServDivSalesForLab();
                serviceDivisionwiseSalesSummaryForLabModify.ServDivSalesForLabSum();
                serviceDivisionwiseSalesSummaryForLabModify.ServiceDivisionwiseSalesForLabDbClick();
                #endregion
                #region ServiceGroupwiseSalesSummaryReport
                // ServiceGroupwiseSalesSummaryModify: eight calls after DropProc, with
                // InsuranceServiceReport last.
                ServiceGroupwiseSalesSummaryModify serviceGroupwiseSalesSummaryModify = new ServiceGroupwiseSalesSummaryModify();
                serviceGroupwiseSalesSummaryModify.DropProc();
                serviceGroupwiseSalesSummaryModify.ServiceGroupWiseSalesByDate();
                serviceGroupwiseSalesSummaryModify.ServiceGroupWiseSalesSum();
                serviceGroupwiseSalesSummaryModify.ServiceGroupWiseSalesDue();
                serviceGroupwiseSalesSummaryModify.ServiceGroupwiseSalesSummaryReport();
                serviceGroupwiseSalesSummaryModify.GroupwiseReferreReport();
                serviceGroupwiseSalesSummaryModify.MonthlyGroupwiseRefering();
                serviceGroupwiseSalesSummaryModify.GroupwiseSummaryIncomePc();
                serviceGroupwiseSalesSummaryModify.InsuranceServiceReport();
                #endregion
                #region MemberSalesRegisterReport
                // MemberSalesRegisterModify: select, then sum.
                MemberSalesRegisterModify memberSalesRegisterModify = new MemberSalesRegisterModify();
                memberSalesRegisterModify.DropProc();
                memberSalesRegisterModify.MemSalesRegSelect();
                memberSalesRegisterModify.MemSalesRegSum();
                #endregion
                #region PatientHistoryReport
                // PatientHistoryModify: PatientHisHospidGet, then get, dis and sum.
                PatientHistoryModify patientHistoryModify = new PatientHistoryModify();
                patientHistoryModify.DropProc();
                patientHistoryModify.PatientHisHospidGet();
                patientHistoryModify.PatientHisGet();
                patientHistoryModify.PatientHisDis();
                patientHistoryModify.PatientHisSum();
                #endregion
                #region RefererAnalysisReport
                // RefererAnalysisModify: Tempopdrec and Tempopdbill run right after DropProc,
                // before the seven analysis calls.
                RefererAnalysisModify refererAnalysisModify = new RefererAnalysisModify();
                refererAnalysisModify.DropProc();
                refererAnalysisModify.Tempopdrec();
                refererAnalysisModify.Tempopdbill();
                refererAnalysisModify.RefererAnaGet();
                refererAnalysisModify.RefererAnaGetSum();
                refererAnalysisModify.RefererAnalysisReport();
                refererAnalysisModify.RefererAnalysisDBClickReport();
                refererAnalysisModify.RefererAnalaysisSummarySelect();
                refererAnalysisModify.RefererAnalysisExport();
                refererAnalysisModify.ReferwisePagesReport();
                #endregion
                #region CreditInvoiceDueClearReport
                // CreditInvoiceDueClearReportModify: report, then report sum.
                CreditInvoiceDueClearReportModify creditInvoiceDueClearReportModify = new CreditInvoiceDueClearReportModify();
                creditInvoiceDueClearReportModify.DropProc();
                creditInvoiceDueClearReportModify.CrtInvDueRpt();
                creditInvoiceDueClearReportModify.CrtInvDueRptSum();
                #endregion
                #region CashRegisterSummaryReport
                // CashRegisterSummaryModify: seven calls after DropProc, ending with
                // CashRegisterSummaryReport.
                CashRegisterSummaryModify cashRegisterSummaryModify = new CashRegisterSummaryModify();
                cashRegisterSummaryModify.DropProc();
                cashRegisterSummaryModify.ReceiptRegGet();
                cashRegisterSummaryModify.ReceiptRegGetSum();
                cashRegisterSummaryModify.SummmaryReport();
                cashRegisterSummaryModify.CashSummaryReport();
                cashRegisterSummaryModify.CashSummarySumReport();
                cashRegisterSummaryModify.DatewiseSummmaryReport();
                cashRegisterSummaryModify.CashRegisterSummaryReport();
                #endregion
                #region RefererSummayReport
                // RefererSummaryModify: detail, group-wise select, then RefererSelectBySpid.
                RefererSummaryModify refererSummaryModify = new RefererSummaryModify();
                refererSummaryModify.DropProc();
                refererSummaryModify.RefererSmryDetail();
                refererSummaryModify.GrpwiseSelect();
                refererSummaryModify.RefererSelectBySpid();
                #endregion
                #region DepartmentwiseStatementReport
                // DepartmentwiseStatementModify: DropProc and DeptSelectByDate.
                DepartmentwiseStatementModify departmentwiseStatementModify = new DepartmentwiseStatementModify();
                departmentwiseStatementModify.DropProc();
                departmentwiseStatementModify.DeptSelectByDate();
                #endregion
                #region OrganizationStatementSummaryReport
                // OrganizationStatementSummaryModify: select, then sum select.
                OrganizationStatementSummaryModify organizationStatementSummaryModify = new OrganizationStatementSummaryModify();
                organizationStatementSummaryModify.DropProc();
                organizationStatementSummaryModify.OrgSmrySelect();
                organizationStatementSummaryModify.OrgSmrySumSelect();
                #endregion
                #region OrganizationStatementReport
                // OrganizationStatementModify: four select calls after DropProc.
                OrganizationStatementModify organizationStatementModify = new OrganizationStatementModify();
                organizationStatementModify.DropProc();
                organizationStatementModify.OrganizeSelect();
                organizationStatementModify.OrgStmtMemSelect();
                organizationStatementModify.OrgStmtSelect();
                organizationStatementModify.OrganizSelectByType();
                #endregion
                #region OrganizationMemberStatementReport
                // OrganizationMemberStatementModify: get, then sum get.
                OrganizationMemberStatementModify organizationMemberStatementModify = new OrganizationMemberStatementModify();
                organizationMemberStatementModify.DropProc();
                organizationMemberStatementModify.OrgMemStmtGet();
                organizationMemberStatementModify.OrgMemStmtSumGet();
                #endregion
                #region MemberStatementReport
                // MemberStatementModify: GetMember, then DobToYear.
                MemberStatementModify memberStatementModify = new MemberStatementModify();
                memberStatementModify.DropProc();
                memberStatementModify.GetMember();
                memberStatementModify.DobToYear();
                #endregion
                #region OrganizationDepartmentSummaryReport
                // OrganizationDepartmentSummaryModify: DeptSelect, then the two summary selects.
                OrganizationDepartmentSummaryModify organizationDepartmentSummaryModify = new OrganizationDepartmentSummaryModify();
                organizationDepartmentSummaryModify.DropProc();
                organizationDepartmentSummaryModify.DeptSelect();
                organizationDepartmentSummaryModify.OrgDeptSmrySelect();
                organizationDepartmentSummaryModify.OrgDeptSmrySumSelect();
                #endregion
                #region ServicewiseReprot
                // ServicewiseReprotModify: DropProc and ServwiseRptGet.
                ServicewiseReprotModify servicewiseReprotModify = new ServicewiseReprotModify();
                servicewiseReprotModify.DropProc();
                servicewiseReprotModify.ServwiseRptGet();
                #endregion
                #region ServiceCenterReprot
                // ServiceCenterReprotModify is a different type from the pharmacy service-centre
                // helper earlier; DropProc, then ServCenterRptGet.
                ServiceCenterReprotModify serviceCenterReprotModify = new ServiceCenterReprotModify();
                serviceCenterReprotModify.DropProc();
                serviceCenterReprotModify.ServCenterRptGet();
                #endregion
                #region OpdServiceCash/DepositDetailReport
                // OpdServiceCashDetailModify: OpdrecCashDetailPost before the two selects and
                // OpdServDiscSum.
                OpdServiceCashDetailModify opdServiceCashDetailModify = new OpdServiceCashDetailModify();
                opdServiceCashDetailModify.DropProc();
                opdServiceCashDetailModify.OpdrecCashDetailPost();
                opdServiceCashDetailModify.OpdrecCashDetailSelect();
                opdServiceCashDetailModify.OpdrecCashDetailSumSelect();
                opdServiceCashDetailModify.OpdServDiscSum();
                #endregion
                #region DiscountReprot
                // DiscountReprotModify: five calls after DropProc, ending with
                // DiscoutReportDblClick.
                DiscountReprotModify discountReprotModify = new DiscountReprotModify();
                discountReprotModify.DropProc();
                discountReprotModify.DiscountGet();
                discountReprotModify.DiscountRptMemberGet();
                discountReprotModify.OpdDiscountRptGet();
                discountReprotModify.OpdDiscountRptSumGet();
                discountReprotModify.DiscoutReportDblClick();
                #endregion
                #region PatientRecord
                // PatientRecordModify: DropProc and PatientRecMemGet.
                PatientRecordModify patientRecordModify = new PatientRecordModify();
                patientRecordModify.DropProc();
                patientRecordModify.PatientRecMemGet();
                #endregion
                #region InsuranceLiveClaimPost
                // InsuranceLiveClaimPostModify: DropProc and InsuranceClaimPost.
                InsuranceLiveClaimPostModify insuranceLiveClaimPostModify = new InsuranceLiveClaimPostModify();
                insuranceLiveClaimPostModify.DropProc();
                insuranceLiveClaimPostModify.InsuranceClaimPost();

                #endregion
                #region RefererPaySlipReport
                // RefererPaySlipTypeBModify: TempRefererTemplateInsert, RefererPaySlipGetTemplate
                // and TempRefererTemplateDelete run in that order, then the select and total.
                RefererPaySlipTypeBModify refererPaySlipTypeBModify = new RefererPaySlipTypeBModify();
                refererPaySlipTypeBModify.DropProc();
                refererPaySlipTypeBModify.TempRefererTemplateInsert();
                refererPaySlipTypeBModify.RefererPaySlipGetTemplate();
                refererPaySlipTypeBModify.TempRefererTemplateDelete();
                refererPaySlipTypeBModify.RefererPaySlipSelect();
                refererPaySlipTypeBModify.RefPaySlipTotal();
                #endregion
                #region SalesRegister
                // SalesRegisterModify: nine calls after DropProc, with CrystalReportcallSelect
                // last.
                SalesRegisterModify salesRegisterModify = new SalesRegisterModify();
                salesRegisterModify.DropProc();
                salesRegisterModify.SalesRegDatewise();
                salesRegisterModify.SalesRegInvwise();
                salesRegisterModify.SalesRegistertotal();
                salesRegisterModify.NewAndOldPatientList();
                salesRegisterModify.OpdbillFormatExport();
                salesRegisterModify.OpdbillDetail();
                salesRegisterModify.OpdVatSummary();
                salesRegisterModify.OpdVatReturnSummary();
                salesRegisterModify.CrystalReportcallSelect();
                #endregion
                #region MonthlySales
                // MonthlySalesAnalysisModify: tSalesAnalysisCreate before insert, display and sum.
                MonthlySalesAnalysisModify monthlySalesAnalysisModify = new MonthlySalesAnalysisModify();
                monthlySalesAnalysisModify.DropProc();
                monthlySalesAnalysisModify.tSalesAnalysisCreate();
                monthlySalesAnalysisModify.MonthlywiseSalesSummaryInsert();
                monthlySalesAnalysisModify.MonthlywiseSalesSummaryDisplay();
                monthlySalesAnalysisModify.MonthlywiseSalesSummarySum();
                #endregion

                #region Emr
                // EmrModify: AdmissionInsertOrUpdate first, then select, details insert, three
                // detail reads, details update, AdmissionDelete, and EMRPatientHistoryByHospid
                // last.
                EmrModify emrModify = new EmrModify();
                emrModify.DropProc();
                emrModify.AdmissionInsertOrUpdate();
                emrModify.AdmissionSelect();
                emrModify.AdmissionDetailsInsert();
                emrModify.AdmissionDetailsSelect();
                emrModify.AdmissionDetailsSelectByIpdno();
                emrModify.AdmissionRecordsDetailGet();
                emrModify.AdmissionDetailsUpdate();
                emrModify.AdmissionDelete();
                emrModify.EMRPatientHistoryByHospid();
                #endregion

                #region EmrRecords
                // EmrRecordModify carries far more calls than any other single instance in this
                // action: first a long run of create- and alter-named calls, mostly in
                // Create-then-Alter pairs per record kind, then, from DynamicMasterRecordSelect
                // onward, the insert, get, report and form calls.
                EmrRecordModify emrRecordModify = new EmrRecordModify();
                emrRecordModify.DropProc();
                // DynamicFormsCreate is followed by two alter-named calls before
                // DynamicFormGroupsCreate.
                emrRecordModify.DynamicFormsCreate();
                emrRecordModify.AlterDynamicForms();
                emrRecordModify.AlterDynamicFormsWidth();
                emrRecordModify.DynamicFormGroupsCreate();

                // From here each record kind gets a create-named call immediately followed by its
                // alter-named call, for example AdmissionRecordCreate then AlterAdmissionRecords.
                emrRecordModify.AdmissionRecordCreate();
                emrRecordModify.AlterAdmissionRecords();

                emrRecordModify.AdmissionRecordDetailsCreate();
                emrRecordModify.AlterAdmissionRecordsDetail();

                emrRecordModify.ClinicalProgressCreate();
                emrRecordModify.AlterEmrClinicalProgressRecords();

                emrRecordModify.EmergencyRecordCreate();
                emrRecordModify.AlterEmrEmergencyRecords();

                emrRecordModify.EvaluationRecordCreate();
                emrRecordModify.AlterEmrEvaluationRecords();

                emrRecordModify.NursingRecordCreate();
                emrRecordModify.AlterEmrNursingRecords();

                emrRecordModify.HistoryRecordCreate();
                emrRecordModify.AlterEmrHistoryRecords();

                emrRecordModify.AnesthesiaRecordCreate();
                emrRecordModify.AlterEmrAnesthesiaRecords();

                emrRecordModify.IntakeOutputRecordCreate();
                emrRecordModify.AlterEmrIntakeOutputRecords();

                emrRecordModify.BillingRecordCreate();
                emrRecordModify.AlterEmrBillingRecords();

                emrRecordModify.TreatmentRecordCreate();
                emrRecordModify.AlterEmrTreatmentRecords();

                emrRecordModify.OperationRecordCreate();
                emrRecordModify.AlterEmrOperationRecords();

                emrRecordModify.HistopathologyRecordCreate();
                emrRecordModify.AlterEmrHistopathologyRecords();

                emrRecordModify.IpdRecordCreate();
                emrRecordModify.AlterEmrIpdRecords();

                emrRecordModify.BsiRecordCreate();
                emrRecordModify.AlterEmrBsiRecords();

                emrRecordModify.ChecklistRecordCreate();
                emrRecordModify.AlterEmrChecklistRecords();

                emrRecordModify.ExaminationSheetRecordCreate();
                emrRecordModify.AlterEmrExaminationSheetRecords();

                emrRecordModify.EmergencyExaminationSheetRecordCreate();
                emrRecordModify.AlterEmrEmergencyExaminationSheets();

                emrRecordModify.TempEmergencyExaminationSheetRecordCreate();
                emrRecordModify.AlterTempEmergencyExaminationSheetRecord();

                // The main emergency examination sheet kind has one create-named call followed by
                // two Alter-prefixed calls, MainEmergencyExaminationSheetAlter, and then
                // RenameMainEmergencyExaminationSheet.
                emrRecordModify.MainEmergencyExaminationSheetRecordCreate();
                emrRecordModify.AlterMainEmergencyExaminationSheetRecord();
                emrRecordModify.AlterMainEmergencyExaminationSheet();
                emrRecordModify.MainEmergencyExaminationSheetAlter();
                // The only rename-named call in the action; it runs after every other call for the
                // main emergency examination sheet kind and before EmrDoctorsRoundCreate.
                emrRecordModify.RenameMainEmergencyExaminationSheet();

                emrRecordModify.EmrDoctorsRoundCreate();
                emrRecordModify.AlterEmrDoctorsRound();

                // ICUNursingCreate, ConsentFormCreate, ConsultationNoteCreate and
                // EncounterFormCreate have no alter-named partner here, while PainScoringChart has
                // two create-named calls.
                emrRecordModify.ICUNursingCreate();

                emrRecordModify.ConsentFormCreate();

                emrRecordModify.ConsultationNoteCreate();

                emrRecordModify.PainScoringChartCreate();
                emrRecordModify.PainScoringChartDataCreate();

                emrRecordModify.EncounterFormCreate();

                // DynamicMasterRecordSelect opens the second phase; every insert, get and report
                // call on this instance comes after all of its create- and alter-named calls.
                emrRecordModify.DynamicMasterRecordSelect();
                // The Emr*Insert calls follow the order of the create and alter pairs above,
                // starting with clinical progress.
                emrRecordModify.EmrClinicalProgressRecordInsert();
                emrRecordModify.EmrEmergencyRecordInsert();
                emrRecordModify.EmrEvaluationRecordInsert();
                emrRecordModify.EmrNursingRecordInsert();
                emrRecordModify.EmrHistoryRecordInsert();
                emrRecordModify.EmrAnesthesiaInsert();
                emrRecordModify.EmrIntakeOutputInsert();
                emrRecordModify.EmrBillingInsert();
                emrRecordModify.EmrTreatmentInsert();
                emrRecordModify.EmrOperationInsert();
                emrRecordModify.EmrHistopathologyInsert();
                emrRecordModify.EmrBsiInsert();
                emrRecordModify.EmrChecklistInsert();
                emrRecordModify.EmrExaminationSheetInsert();

                // Emergency examination sheet insert and get, then the temp and main examination
                // sheet inserts, then EmrExaminationSheetGet, the report, and the get by title.
                emrRecordModify.EmrEmergencyExaminationSheetInsert();
                emrRecordModify.EmrEmergencyExaminationSheetGet();
                emrRecordModify.TempEmrExaminationSheetInsert();
                emrRecordModify.MainEmrExaminationSheetInsert();
                emrRecordModify.EmrExaminationSheetGet();
                emrRecordModify.EmrEmergencyExaminationSheetReport();
                emrRecordModify.EmergencyExaminationSheetGetByTitle();
                // PatientReport, then DoctorsRound, ICUNursing, ConsentForm and ConsultationNote,
                // in the order their create-named calls appeared above.
                emrRecordModify.PatientReport();
                emrRecordModify.DoctorsRound();
                emrRecordModify.ICUNursing();
                emrRecordModify.ConsentForm();
                emrRecordModify.ConsultationNote();
                // PainScoringChart, master select, data, select and report in that order;
                // EncounterForm is the last call on EmrRecordModify.
                emrRecordModify.PainScoringChart();
                emrRecordModify.PainScoringChartMasterSelect();
                emrRecordModify.PainScoringChartData();
                emrRecordModify.PainScoringChartSelect();
                emrRecordModify.PainScoringChartReport();
                emrRecordModify.EncounterForm();

                #endregion



                #region DynamicForm
                // DynamicFormsModify runs after EmrRecordModify's DynamicFormsCreate and
                // DynamicFormGroupsCreate; its own calls start with DynamicFormsInsertOrUpdate and
                // end with DischargeSheetNote.
                DynamicFormsModify dynamicFormsModify = new DynamicFormsModify();
                dynamicFormsModify.DropProc();
                dynamicFormsModify.DynamicFormsInsertOrUpdate();
                dynamicFormsModify.DynamicFormsGet();
                dynamicFormsModify.DynamicFormsDelete();
                dynamicFormsModify.DynamicFormGroupInsert();
                dynamicFormsModify.DynamicFormGroupGet();
                dynamicFormsModify.DynamicFormGroupDelete();
                dynamicFormsModify.DischargeSheetNote();
                #endregion


                #endregion

                #region HMIS

                #region Common Tools

                // HealthServiceCardModify: TableCreate right after DropProc, then insert and get.
                HealthServiceCardModify healthServiceCardModify = new HealthServiceCardModify();
                healthServiceCardModify.DropProc();
                healthServiceCardModify.TableCreate();
                healthServiceCardModify.HealthCardInsert();
                healthServiceCardModify.HealthCardGet();

                // ReferalorTransferSlipModify: TableCreate, refer slip insert and get, then
                // refer-return slip insert and get.
                ReferalorTransferSlipModify referalorTransferSlipModify = new ReferalorTransferSlipModify();
                referalorTransferSlipModify.DropProc();
                referalorTransferSlipModify.TableCreate();
                referalorTransferSlipModify.ReferSlipInsert();
                referalorTransferSlipModify.ReferSlipGet();
                referalorTransferSlipModify.ReferReturnSlipInsert();
                referalorTransferSlipModify.ReferReturnSlipGet();

                // DefaulterSlipModify: TableCreate, then insert, update and get.
                DefaulterSlipModify defaulterSlipModify = new DefaulterSlipModify();
                defaulterSlipModify.DropProc();
                defaulterSlipModify.TableCreate();
                defaulterSlipModify.DefaulterInfoInsert();
                defaulterSlipModify.DefaulterInfoUpdate();
                defaulterSlipModify.DefaulterInfoGet();
                #endregion

                #region Infant & Child Health

                // ChildHealthCardModify: three create-named calls, ChildHealthCardTableCreate,
                // TableCreate and VaccineTableCreate, run before any insert; insert and get pairs
                // follow, with updates for intake info and vaccine details.
                ChildHealthCardModify childHealthCardModify = new ChildHealthCardModify();
                childHealthCardModify.DropProc();
                childHealthCardModify.ChildHealthCardTableCreate();
                childHealthCardModify.TableCreate();
                childHealthCardModify.VaccineTableCreate();
                childHealthCardModify.ChildHealthCardInsert();
                childHealthCardModify.ChildHealthCardGet();
                childHealthCardModify.ChildManagementInsert();
                childHealthCardModify.ChildManagementGet();
                childHealthCardModify.ChildVaccineInsert();
                childHealthCardModify.ChildVaccineGet();
                childHealthCardModify.ChildVaccineEffectInsert();
                childHealthCardModify.ChildVaccineEffectGet();
                childHealthCardModify.ChildIntakeInfoInsert();
                childHealthCardModify.ChildIntakeInfoUpdate();
                childHealthCardModify.ChildIntakeInfoGet();
                childHealthCardModify.ChildNutritionInsert();
                childHealthCardModify.ChildNutritionGet();
                childHealthCardModify.ChildVaccineDetailsInsert();
                childHealthCardModify.ChildVaccineDetailsUpdate();
                childHealthCardModify.ChildVaccineDetailsGet();
                #endregion

                #region IMAM
                // IMAMChildHealthCardModify: TableCreate, child insert and get, then details
                // insert, update and get.
                IMAMChildHealthCardModify iMAMChildHealthCardModify = new IMAMChildHealthCardModify();
                iMAMChildHealthCardModify.DropProc();
                iMAMChildHealthCardModify.TableCreate();
                iMAMChildHealthCardModify.ImamChildInsert();
                iMAMChildHealthCardModify.ImamChildGet();
                iMAMChildHealthCardModify.ImamChildDetailsInsert();
                iMAMChildHealthCardModify.ImamChildDetailsUpdate();
                iMAMChildHealthCardModify.ImamChildDetailsGet();
                #endregion

                #region Family-Health
                // MaternalNewbornHealthCardModify: five create-named calls first, then
                // insert-and-get pairs in the same kind order, with a ChildbirthDetails update
                // between its insert and get.
                MaternalNewbornHealthCardModify maternalNewbornHealthCardModify = new MaternalNewbornHealthCardModify();
                maternalNewbornHealthCardModify.DropProc();
                maternalNewbornHealthCardModify.PrevPregnancyCreate();
                maternalNewbornHealthCardModify.LabTestCreate();
                maternalNewbornHealthCardModify.PregDetailsCreate();
                maternalNewbornHealthCardModify.ChildbirthdDetailsCreate();
                maternalNewbornHealthCardModify.PNCDetailsCreate();
                maternalNewbornHealthCardModify.PrevPregDetailsInsert();
                maternalNewbornHealthCardModify.PrevPregDetailsGet();
                maternalNewbornHealthCardModify.LabTestInsert();
                maternalNewbornHealthCardModify.LabTestGet();
                maternalNewbornHealthCardModify.PregnancyDetailsInsert();
                maternalNewbornHealthCardModify.PregnancyDetailsGet();
                maternalNewbornHealthCardModify.ChildbirthDetailsInsert();
                maternalNewbornHealthCardModify.ChildbirthDetailsUpdate();
                maternalNewbornHealthCardModify.ChildbirthDetailsGet();
                maternalNewbornHealthCardModify.PNCDetailsInsert();
                maternalNewbornHealthCardModify.PNCDetailsGet();

                // FaceSheetModify: TableCreate, then for both details and treatment the get runs
                // before the insert.
                FaceSheetModify faceSheetModify = new FaceSheetModify();
                faceSheetModify.DropProc();
                faceSheetModify.TableCreate();
                faceSheetModify.FaceSheetDetailsGet();
                faceSheetModify.FaceSheetInsert();
                faceSheetModify.FaceSheetTreatmentGet();
                faceSheetModify.FaceSheetTreatmentInsert();

                // MedicalAbortionClientCardModify: TableCreate, then insert, update, get triples
                // for abortion details, medical abortion and follow-up.
                MedicalAbortionClientCardModify medicalAbortionClientCardModify = new MedicalAbortionClientCardModify();
                medicalAbortionClientCardModify.DropProc();
                medicalAbortionClientCardModify.TableCreate();
                medicalAbortionClientCardModify.AbortionDetailsInsert();
                medicalAbortionClientCardModify.AbortionDetailsUpdate();
                medicalAbortionClientCardModify.AbortionDetailsGet();
                medicalAbortionClientCardModify.MedicalAbortionInsert();
                medicalAbortionClientCardModify.MedicalAbortionUpdate();
                medicalAbortionClientCardModify.MedicalAbortionGet();
                medicalAbortionClientCardModify.AbortionFollowupInsert();
                medicalAbortionClientCardModify.AbortionFollowupUpdate();
                medicalAbortionClientCardModify.AbortionFollowupGet();

                // ManualVaccumAspirationCardModify: TableCreate, then MVAAbortion insert, update
                // and get.
                ManualVaccumAspirationCardModify manualVaccumAspirationCardModify = new ManualVaccumAspirationCardModify();
                manualVaccumAspirationCardModify.DropProc();
                manualVaccumAspirationCardModify.TableCreate();
                manualVaccumAspirationCardModify.MVAAbortionInsert();
                manualVaccumAspirationCardModify.MVAAbortionUpdate();
                manualVaccumAspirationCardModify.MVAAbortionGet();

                // SecondTrimesterAbortionClientCardModify: TableCreate, then two insert, update,
                // get triples.
                SecondTrimesterAbortionClientCardModify secondTrimesterAbortionClientCardModify = new SecondTrimesterAbortionClientCardModify();
                secondTrimesterAbortionClientCardModify.DropProc();
                secondTrimesterAbortionClientCardModify.TableCreate();
                secondTrimesterAbortionClientCardModify.SecondTrimesterAbortionInsert();
                secondTrimesterAbortionClientCardModify.SecondTrimesterAbortionUpdate();
                secondTrimesterAbortionClientCardModify.SecondTrimesterAbortionGet();
                secondTrimesterAbortionClientCardModify.MisoprostolDosesInsert();
                secondTrimesterAbortionClientCardModify.MisoprostolDosesUpdate();
                secondTrimesterAbortionClientCardModify.MisoprostolDosesGet();

                // PostAbortionCareClientCardModify: TableCreate, PAC insert and update, then
                // PACDetailsSelctByHospid.
                PostAbortionCareClientCardModify postAbortionCareClientCardModify = new PostAbortionCareClientCardModify();
                postAbortionCareClientCardModify.DropProc();
                postAbortionCareClientCardModify.TableCreate();
                postAbortionCareClientCardModify.PACDetailsInsert();
                postAbortionCareClientCardModify.PACDetailsUpdate();
                postAbortionCareClientCardModify.PACDetailsSelctByHospid();
                #endregion
                #region Immunization-Register
                // ImmunizationRegisterModify has no create-named call; its three register calls
                // run after all the HMIS card groups above.
                ImmunizationRegisterModify immunizationRegisterModify = new ImmunizationRegisterModify();
                immunizationRegisterModify.DropProc();
                immunizationRegisterModify.VaccineDetailsRegister();
                immunizationRegisterModify.TDDetailsRegister();
                immunizationRegisterModify.ChildVaccineEffectRegister();
                #endregion

                #endregion

                #region Attendance

                #region Catalogue
                // CategoryModify: select, insert, update.
                CategoryModify categoryModify = new CategoryModify();
                categoryModify.DropProc();
                categoryModify.CategorySelect();
                categoryModify.CategoryInsert();
                categoryModify.CategoryUpdate();

                // EmployeeModify: select, insert, update, same shape as the category group.
                EmployeeModify employeeModify = new EmployeeModify();
                employeeModify.DropProc();
                employeeModify.EmployeeSelect();
                employeeModify.EmployeeInsert();
                employeeModify.EmployeeUpdate();

                // DashainOvertimeDateModify: select, insert, delete, with no update call.
                DashainOvertimeDateModify dashainOvertimeDateModify = new DashainOvertimeDateModify();
                dashainOvertimeDateModify.DropProc();
                dashainOvertimeDateModify.DashainOvertimeDateSelect();
                dashainOvertimeDateModify.DashainOvertimeDateInsert();
                dashainOvertimeDateModify.DashainOvertimeDateDelete();

                // DesignationModify: select, insert, update.
                DesignationModify designationModify = new DesignationModify();
                designationModify.DropProc();
                designationModify.DesignationSelect();
                designationModify.DesignationInsert();
                designationModify.DesignationUpdate();

                // EmployeeTypeModify: select, insert, update.
                EmployeeTypeModify employeeTypeModify = new EmployeeTypeModify();
                employeeTypeModify.DropProc();
                employeeTypeModify.EmployeeTypeSelect();
                employeeTypeModify.EmployeeTypeInsert();
                employeeTypeModify.EmployeeTypeUpdate();

                // HolidaySetupModify: select, insert, update.
                HolidaySetupModify holidaySetupModify = new HolidaySetupModify();
                holidaySetupModify.DropProc();
                holidaySetupModify.HolidaySelect();
                holidaySetupModify.HolidayInsert();
                holidaySetupModify.HolidayUpdate();

                // JobTitleModify: select, insert, update.
                JobTitleModify jobTitleModify = new JobTitleModify();
                jobTitleModify.DropProc();
                jobTitleModify.JobTitleSelect();
                jobTitleModify.JobTitleInsert();
                jobTitleModify.JobTitleUpdate();

                // PayrollTypeModify: select, insert, update.
                PayrollTypeModify payrollTypeModify = new PayrollTypeModify();
                payrollTypeModify.DropProc();
                payrollTypeModify.PayrollTypeSelect();
                payrollTypeModify.PayrollTypeInsert();
                payrollTypeModify.PayrollTypeUpdate();

                // EmployeeCategoryModify: EmployeeCategoryList, then insert and update.
                EmployeeCategoryModify employeeCategoryModify = new EmployeeCategoryModify();
                employeeCategoryModify.DropProc();
                employeeCategoryModify.EmployeeCategoryList();
                employeeCategoryModify.EmployeeCategoryInsert();
                employeeCategoryModify.EmployeeCategoryUpdate();

                // EmployeeCatagoryDetailCategorywiseModify: UpdateStatusAll first, then list,
                // AddAll, update and delete.
                EmployeeCatagoryDetailCategorywiseModify employeeCatagoryDetailCategorywiseModify = new EmployeeCatagoryDetailCategorywiseModify();
                employeeCatagoryDetailCategorywiseModify.DropProc();
                employeeCatagoryDetailCategorywiseModify.EmployeeCategoryDetailCategorywiseUpdateStatusAll();
                employeeCatagoryDetailCategorywiseModify.EmployeeCategoryDetailCategorywiseList();
                employeeCatagoryDetailCategorywiseModify.EmployeeCategoryDetailCategorywiseAddAll();
                employeeCatagoryDetailCategorywiseModify.EmployeeCategoryDetailCategorywiseUpdate();
                employeeCatagoryDetailCategorywiseModify.EmployeeCategoryDetailCategorywiseDelete();

                // EmployeeCatagoryDetailIndividualModify: select, insert, update, delete.
                EmployeeCatagoryDetailIndividualModify employeeCatagoryDetailIndividualModify = new EmployeeCatagoryDetailIndividualModify();
                employeeCatagoryDetailIndividualModify.DropProc();
                employeeCatagoryDetailIndividualModify.EmployeeCategoryDetailIndividualSelect();
                employeeCatagoryDetailIndividualModify.EmployeeCategoryDetailIndividualInsert();
                employeeCatagoryDetailIndividualModify.EmployeeCategoryDetailIndividualUpdate();
                employeeCatagoryDetailIndividualModify.EmployeeCategoryDetailIndividualDelete();

                // EmployeeCatagoryDetailDesignationModify: UpdateStatusAll, list, UpdateAll, then
                // DeleteAll.
                EmployeeCatagoryDetailDesignationModify employeeCatagoryDetailDesignationModify = new EmployeeCatagoryDetailDesignationModify();
                employeeCatagoryDetailDesignationModify.DropProc();
                employeeCatagoryDetailDesignationModify.EmployeeCatagoryDetailDesignationUpdateStatusAll();
                employeeCatagoryDetailDesignationModify.EmployeeCatagoryDetailDesignationList();
                employeeCatagoryDetailDesignationModify.EmployeeCatagoryDetailDesignationUpdateAll();
                employeeCatagoryDetailDesignationModify.EmployeeCatagoryDetailDesignationDeleteAll();

                // EmployeePersonalCategoryModify: select, insert, update, delete.
                EmployeePersonalCategoryModify employeePersonalCategoryModify = new EmployeePersonalCategoryModify();
                employeePersonalCategoryModify.DropProc();
                employeePersonalCategoryModify.EmployeePersonalCategorySelect();
                employeePersonalCategoryModify.EmployeePersonalCategoryInsert();
                employeePersonalCategoryModify.EmployeePersonalCategoryUpdate();
                employeePersonalCategoryModify.EmployeePersonalCategoryDelete();
                #endregion

                #region Report

                // EmployeeCatagoryVsEmployeeModify: DropProc and one select.
                EmployeeCatagoryVsEmployeeModify employeeCatagoryVsEmployeeModify = new EmployeeCatagoryVsEmployeeModify();
                employeeCatagoryVsEmployeeModify.DropProc();
                employeeCatagoryVsEmployeeModify.EmployeeCatagoryVsEmployeeSelect();

                // ViewSalaryModify is the last group in the run: tempSalaryGenCreate, insert, then
                // ViewSalaryDisplay, the final call before Ok().
                ViewSalaryModify viewSalaryModify = new ViewSalaryModify();
                viewSalaryModify.DropProc();
                viewSalaryModify.tempSalaryGenCreate();
                viewSalaryModify.ViewSalaryInsert();
                viewSalaryModify.ViewSalaryDisplay();

                #endregion

                #endregion

                // Reached only when every call above returned without throwing; Ok() gives HTTP
                // 200 with no body, so the response only says that all calls ran, not what any of
                // them returned.
                return Ok();
            } catch (Exception ex) {
                // Only the exception's Message is kept; its type, stack trace and any inner
                // exception are dropped, and the message alone does not say which of the calls
                // above threw.
                var result = ex.Message;
                // Request.CreateResponse serialises the anonymous object with the configured
                // formatters, so the client receives status 500 with Success set to false and
                // Error set to that message.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Success = false, Error = result }));
            }
        }
    }
}
