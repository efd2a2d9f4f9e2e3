/*
 * Exposes HTTP GET endpoints that run fixed sequences of parameterless calls on per-screen
 * "Modify" objects, either one catalogue screen at a time or all of them in one request. Each
 * action creates a fresh Modify object, calls DropProc on it first, and then calls its other
 * methods in a set order. When every call returns, the action answers 200 with no body. The first
 * exception stops the sequence and the action answers 500 with a Status/Msg object; calls that
 * already ran are not undone by this code. The controller has no fields, so requests share no
 * state through it.
 */
using belmedor.api.Belmedor.Controllers.NewController;
using belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ConsultantRefererPaySetup;
using belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.OrganizationMemberMaster;
using belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.PatientInformationEdit;
using belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.ServiceMasterSetup;
using belmedor.api.Belmedor.Models.NewModels.CatalogueModifyStructure.WardBedNoSetup;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.NewController.ModifyStructure.CatalogueModifyStrtucture
{
    /// <summary>
    /// Web API controller whose actions are bound by attribute routes under
    /// api/ModifyStructure/Catalogue. None of them takes parameters or reads a request body, so a
    /// plain GET to a route is enough to start its whole sequence.
    /// </summary>
    public class CatalogueModifyController : ApiController
    {
        /// <summary>
        /// Runs every per-screen sequence of this controller back to back. It also runs seven
        /// groups that have no route of their own here: ServiceType, ServiceStandardTime,
        /// ServiceParametersResultCheck, RefererGroupNameSetup, MemberDiscountMasterSetup,
        /// MemberPharmacySalesTemplate and PatientSource. Groups run in the order written. For
        /// example, an exception inside ServicePanelSetup leaves every later group unrun, while
        /// Division and ServiceGroupSetup have already finished.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/All")]
        public IHttpActionResult Catalogue()

        {
            // A single try covers all 25 groups, so nothing recovers per group. The response does
            // not say which group or method failed beyond what the exception message itself
            // carries.
            try
            {

                // Call all the API (Proceduress)
                // For Catalogue Module



                DivisionModify Division = new DivisionModify();
                // Each group begins with DropProc and then calls the rest. This list matches the
                // Division route below call for call, so an edit to one list has to be copied to
                // the other if the two routes are to keep doing the same work.
                Division.DropProc();
                Division.DivisionGet();
                Division.DivisionInsert();
                Division.DivisionUpdate();
                Division.DivisionReport();

                // Same seven calls, in the same order, as the ServiceGroupSetup route.
                // ConsultantGet runs second, ahead of the ServGroup methods, and
                // GroupwiseServiceExport runs last.
                ServiceGroupSetupModify ServiceGroupSetup = new ServiceGroupSetupModify();
                ServiceGroupSetup.DropProc();
                ServiceGroupSetup.ConsultantGet();
                ServiceGroupSetup.ServGroupInsert();
                ServiceGroupSetup.ServGroupUpdate();
                ServiceGroupSetup.ServGroupSelect();
                ServiceGroupSetup.ServGroupReport();
                ServiceGroupSetup.GroupwiseServiceExport();



                // The largest group, with 28 calls in all. The same list is repeated in the
                // ServicePanelSetup route, so any change has to be made in both places to keep
                // them in step.
                ServicePanelSetupModify ServicePanelSetup = new ServicePanelSetupModify();

                ServicePanelSetup.DropProc();

                // AlterUserlist and OrganizServiceRateCreate run right after DropProc and ahead of
                // every Get, Insert and Update method of this group. The per-screen route keeps
                // the same order.
                ServicePanelSetup.AlterUserlist();
                ServicePanelSetup.OrganizServiceRateCreate();
                ServicePanelSetup.ServicePanelGet();
                ServicePanelSetup.ServicePanelInsert();
                ServicePanelSetup.RefererGet();
                ServicePanelSetup.SbCodeGet();
                ServicePanelSetup.UserGet();
                ServicePanelSetup.ServicePanelUpdate();
                ServicePanelSetup.PanelGet();
                ServicePanelSetup.ServiceInclusionSelect();
                ServicePanelSetup.ServiceInclusionInsert();
                ServicePanelSetup.ServiceSelect();
                ServicePanelSetup.ServidGet();
                ServicePanelSetup.ServiceInclusionReport();
                ServicePanelSetup.ServiceInclusionDelete();
                ServicePanelSetup.AcCodeGet();
                ServicePanelSetup.ServnameReport();
                ServicePanelSetup.ServicePanelSetupReport();
                ServicePanelSetup.UserlistToCmplistInsert();
                ServicePanelSetup.UserCmpListGet();
                ServicePanelSetup.UserCmpListDeleteBySn();
                ServicePanelSetup.ServicesSelect();
                ServicePanelSetup.ServicesSelectByOrgid();
                ServicePanelSetup.OrganizServiceRateInsert();
                ServicePanelSetup.OrganizServiceRateUpdate();
                ServicePanelSetup.OrganizRateByServid();
                ServicePanelSetup.ServiceRateByGrpid();

                // Five calls, identical to the ServiceInclusionCheck route. ServicePanelSetup
                // above has its own ServiceInclusionSelect, Insert, Report and Delete methods;
                // those belong to a different object and run separately from these.
                ServiceInclusionCheckModify ServiceInclusionCheck = new ServiceInclusionCheckModify();
                ServiceInclusionCheck.DropProc();
                ServiceInclusionCheck.ServiceGet();
                ServiceInclusionCheck.ServiceInclusionGet();
                ServiceInclusionCheck.ServiceInclusionAdd();
                ServiceInclusionCheck.ServiceInclusionRemove();

                // Nine calls matching the AddServicesinPanelPackage route. GetSum runs after
                // PanelSelect and PanelDetailGet and before ServiceSelect and the add, edit and
                // delete methods.
                AddServicesinPanelPackageModify AddServicesinPanelPackage = new AddServicesinPanelPackageModify();
                AddServicesinPanelPackage.DropProc();
                AddServicesinPanelPackage.PanelSelect();
                AddServicesinPanelPackage.PanelDetailGet();
                AddServicesinPanelPackage.GetSum();
                AddServicesinPanelPackage.ServiceSelect();
                AddServicesinPanelPackage.ServicePanelAdd();
                AddServicesinPanelPackage.ServicePanelEdit();
                AddServicesinPanelPackage.ServicePanelDelete();
                AddServicesinPanelPackage.ServicePanelReport();




                // Eleven calls matching the SchemeDiscountCatalogue route. Four discount methods
                // come first, then DbClickServiceGet, then five DiscountPlanDetail methods ending
                // with the report.
                SchemeDiscountCatalogueModify SchemeDiscountCatalogue = new SchemeDiscountCatalogueModify();
                SchemeDiscountCatalogue.DropProc();

                SchemeDiscountCatalogue.DiscountSelect();
                SchemeDiscountCatalogue.DiscountAdd();
                SchemeDiscountCatalogue.DiscountUpdate();
                SchemeDiscountCatalogue.DiscountReport();
                SchemeDiscountCatalogue.DbClickServiceGet();
                SchemeDiscountCatalogue.DiscountPlanDetailGet();
                SchemeDiscountCatalogue.DiscountPlanDetailAdd();
                SchemeDiscountCatalogue.DiscountPlanDetailUpdate();
                SchemeDiscountCatalogue.DiscountPlanDetailDelete();
                SchemeDiscountCatalogue.DiscountPlanDetailReport();

                // ServiceType has no standalone route in this controller, so this is the only
                // place here that runs its calls. It uses one combined InsertUpdate method rather
                // than separate Insert and Update methods.
                ServiceTypeModify ServiceType = new ServiceTypeModify();
                ServiceType.DropProc();
                ServiceType.ServiceTypeInsertUpdate();
                ServiceType.ServiceTypeSelect();

                // Like ServiceType, ServiceStandardTime is reached in this controller only through
                // the All route. After DropProc, its four methods carry the ServiceWardtime prefix
                // and run in select, insert, update, delete order.
                ServiceStandardTimeModify ServiceStandardTime = new ServiceStandardTimeModify();

                ServiceStandardTime.DropProc();

                ServiceStandardTime.ServiceWardtimeSelect();
                ServiceStandardTime.ServiceWardtimeInsert();
                ServiceStandardTime.ServiceWardtimeUpdate();
                ServiceStandardTime.ServiceWardtimeDelete();

                // ServiceParametersResultCheck is also run only from this route: three calls after
                // DropProc, with select before insert and update.
                ServiceParametersResultCheckModify ServiceParametersResultCheck = new ServiceParametersResultCheckModify();
                ServiceParametersResultCheck.DropProc();
                ServiceParametersResultCheck.ServiceParamSelect();
                ServiceParametersResultCheck.ServiceParamInsert();
                ServiceParametersResultCheck.ServiceParamUpdate();


                // Same five calls as the SpecialitySetup route, with SpecialityAlter before
                // SpecialityGet. In this route SpecialitySetup finishes before
                // ReferrerConsultantSetup, which has a SpecialitySelect of its own. The two
                // separate routes give no such ordering between them.
                SpecialitySetupModify SpecialitySetup = new SpecialitySetupModify();
                SpecialitySetup.DropProc();
                SpecialitySetup.SpecialityAlter();
                SpecialitySetup.SpecialityGet();
                SpecialitySetup.SpecialityInsert();
                SpecialitySetup.SpecialityUpdate();

                // Nine calls matching the ReferrerConsultantSetup route. Its AcCodeGet is a method
                // of this object and is separate from ServicePanelSetup's AcCodeGet above.
                ReferrerConsultantSetupModify ReferrerConsultantSetup = new ReferrerConsultantSetupModify();
                ReferrerConsultantSetup.DropProc();
                ReferrerConsultantSetup.ReferrerGet();
                ReferrerConsultantSetup.ReferrerInsert();
                ReferrerConsultantSetup.ReferrerFormClick();
                ReferrerConsultantSetup.ReferrerUpdate();
                ReferrerConsultantSetup.AcCodeGet();
                ReferrerConsultantSetup.SalesmanGet();
                ReferrerConsultantSetup.SpecialitySelect();
                ReferrerConsultantSetup.AmbulanceExport();

                // Four calls matching the ConsultantClassSetup route: DropProc, then Get, Insert
                // and Update.
                ConsultantClassSetupModify ConsultantClassSetup = new ConsultantClassSetupModify();
                ConsultantClassSetup.DropProc();
                ConsultantClassSetup.ConsultantClassGet();
                ConsultantClassSetup.ConsultantClassInsert();
                ConsultantClassSetup.ConsultantClassUpdate();

                // RefererGroupNameSetup has no route of its own in this controller. Its six calls
                // run only from here, ending with TemplateServiceDetailsSingleInsert after
                // TemplateNameSelect.
                RefererGroupNameSetupModify RefererGroupNameSetup = new RefererGroupNameSetupModify();
                RefererGroupNameSetup.DropProc();
                RefererGroupNameSetup.RefererTemplateNameGet();
                RefererGroupNameSetup.RefererTemplateNameAdd();
                RefererGroupNameSetup.RefererTemplateNameUpdate();
                RefererGroupNameSetup.TemplateNameSelect();
                RefererGroupNameSetup.TemplateServiceDetailsSingleInsert();

                // Six calls matching the MemberOrganization route, with the select and report
                // methods after insert and update.
                MemberOrganizationModify MemberOrganization = new MemberOrganizationModify();
                MemberOrganization.DropProc();
                MemberOrganization.OrgGet();
                MemberOrganization.OrgInsert();
                MemberOrganization.OrgUpdate();
                MemberOrganization.MemberOrgSelect();
                MemberOrganization.MemberOrgReport();

                // Seven calls matching the OrganizationDepartmentSetup route. The two report
                // methods run last.
                OrganizationDepartmentSetupModify OrganizationDepartmentSetup = new OrganizationDepartmentSetupModify();
                OrganizationDepartmentSetup.DropProc();
                OrganizationDepartmentSetup.OrgDeptGet();
                OrganizationDepartmentSetup.DeptInsert();
                OrganizationDepartmentSetup.DeptUpdate();
                OrganizationDepartmentSetup.DeptSelectByDptid();
                OrganizationDepartmentSetup.OrgDeptReport();
                OrganizationDepartmentSetup.OrgDeptDbClickReport();

                // MemberDiscountMasterSetup runs only from this route here. It makes six calls,
                // with Delete last, after List, Insert and Update.
                MemberDiscountMasterSetupModify MemberDiscountMasterSetup = new MemberDiscountMasterSetupModify();
                MemberDiscountMasterSetup.DropProc();
                MemberDiscountMasterSetup.OrgDiscountGet();
                MemberDiscountMasterSetup.MemberDiscountMasterSetupList();
                MemberDiscountMasterSetup.MemberDiscountMasterSetupInsert();
                MemberDiscountMasterSetup.MemberDiscountMasterSetupUpdate();
                MemberDiscountMasterSetup.MemberDiscountMasterSetupDelete();

                // MemberPharmacySalesTemplate also runs only from here. It makes seven calls, and
                // the last three work on the template detail.
                MemberPharmacySalesTemplateModify MemberPharmacySalesTemplate = new MemberPharmacySalesTemplateModify();
                MemberPharmacySalesTemplate.DropProc();
                MemberPharmacySalesTemplate.MemberSalesTemplateInsert();
                MemberPharmacySalesTemplate.MemberSalesTemplateUpdate();
                MemberPharmacySalesTemplate.MemberSalesTemplateByHospid();
                MemberPharmacySalesTemplate.MemberSalesTemplateDetailSelect();
                MemberPharmacySalesTemplate.MemberSalesTemplateDetailInsert();
                MemberPharmacySalesTemplate.MemberSalesTemplateDetailDetail();

                // Fourteen calls, the same as the MemberSetup route. After DropProc, six methods
                // with Alter or Create in their names (AlterMember, MemberAlter,
                // AlterMemberContact, CountryCreate, ProvinceCreate, AlterDistrict) run before
                // MemberInsert and the remaining get and report methods.
                MemberSetupModify MemberSetup = new MemberSetupModify();
                MemberSetup.DropProc();
                MemberSetup.AlterMember();
                MemberSetup.MemberAlter();
                MemberSetup.AlterMemberContact();
                MemberSetup.CountryCreate();
                MemberSetup.ProvinceCreate();
                MemberSetup.AlterDistrict();
                MemberSetup.MemberInsert();
                MemberSetup.MemberUpdate();
                MemberSetup.MemberGetByPagination();
                MemberSetup.MemberGet();
                MemberSetup.Dbclickreport();
                MemberSetup.SubMemberList();
                MemberSetup.Report();


                // Five calls matching the PatientInfoOutPatient route, with DiscountMemberList
                // last.
                PatientInfoOutPatientModify PatientInfoOutPatient = new PatientInfoOutPatientModify();
                PatientInfoOutPatient.DropProc();
                PatientInfoOutPatient.PatientHistoryGet();
                PatientInfoOutPatient.OutPatientReport();
                PatientInfoOutPatient.OutPatientReportDateRange();
                PatientInfoOutPatient.DiscountMemberList();

                // Seven calls matching the PatientInfoInPatient route. AlterTableInpatient and
                // AlterInpatient come before the ambulance, add and edit methods.
                PatientInfoInPatientModify PatientInfoInPatient = new PatientInfoInPatientModify();
                PatientInfoInPatient.DropProc();
                PatientInfoInPatient.AlterTableInpatient();
                PatientInfoInPatient.AlterInpatient();
                PatientInfoInPatient.InpatientAmbulanceAdd();
                PatientInfoInPatient.PatientEditInPatient();
                PatientInfoInPatient.InpatientAdd();
                PatientInfoInPatient.PatientEditInPatientUpdate();

                // Three calls matching the Ethinic route, using a combined InsertUpdate method.
                EthinicModify Ethinic = new EthinicModify();
                Ethinic.DropProc();
                Ethinic.EthinicGet();
                Ethinic.EthinicInsertUpdate();

                // Six calls matching the NagarVDCSetup route. DistrictGet and ProvinceSelect
                // belong to this object and are separate from MemberSetup's AlterDistrict and
                // ProvinceCreate above.
                NagarVDCSetupModify NagarVDCSetup = new NagarVDCSetupModify();
                NagarVDCSetup.DropProc();
                NagarVDCSetup.NagarVdcGet();
                NagarVDCSetup.DistrictGet();
                NagarVDCSetup.NagarVdcInsertUpdate();
                NagarVDCSetup.NagarVdcDetailsSelect();
                NagarVDCSetup.ProvinceSelect();

                // Four calls matching the HospitalWardSetup route.
                HospitalWardSetupModify HospitalWardSetup = new HospitalWardSetupModify();
                HospitalWardSetup.DropProc();
                HospitalWardSetup.WardGet();
                HospitalWardSetup.WardInsert();
                HospitalWardSetup.WardUpdate();

                // Four calls matching the BedRackDefine route.
                BedRackDefineModify BedRackDefine = new BedRackDefineModify();
                BedRackDefine.DropProc();
                BedRackDefine.BedRackGet();
                BedRackDefine.BedRackInsert();
                BedRackDefine.BedRackUpdate();

                // PatientSource runs only from this route and is the last group. It therefore runs
                // only when all 24 groups above finish without an exception. PatientSourceCreate
                // comes before its insert, update and select.
                PatientSourceModify PatientSource = new PatientSourceModify();
                PatientSource.DropProc();
                PatientSource.PatientSourceCreate();
                PatientSource.PatientSourceInsert();
                PatientSource.PatientSourceUpdate();
                PatientSource.PatientSourceSelect();

                // Reached only when no call above threw. Ok() sends an empty 200 response, so the
                // body does not tell the caller which groups ran.
                return Ok();
            }
            catch (Exception ex)
            {
                // Only the exception's Message is kept. Its type, stack trace and inner exceptions
                // are not sent to the caller.
                string msg = ex.Message;
                // Builds the 500 response through Request.CreateResponse, which uses the current
                // request and serialises the anonymous object with the negotiated formatter, for
                // example {"Status":false,"Msg":"..."} for JSON.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }


        /// <summary>
        /// Runs only the Division group: DropProc, then DivisionGet, DivisionInsert, DivisionUpdate
        /// and DivisionReport. These are the same five calls the All route makes first.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/ServiceMasterSetup/Division")]
        public IHttpActionResult Division()

        {
            // Any exception from the five calls ends the sequence. Calls that already ran are left
            // as they are.
            try
            {
                DivisionModify Division = new DivisionModify();
                Division.DropProc();
                Division.DivisionGet();
                Division.DivisionInsert();
                Division.DivisionUpdate();
                Division.DivisionReport();

                return Ok();
            }
            catch (Exception ex)
            {
                // The message is kept here as in the other actions, but it is used differently
                // below.
                string msg = ex.Message;
                // Unlike the other actions in this controller, Msg here is not the bare exception
                // message. The message is joined into a fixed string between single quotes, so a
                // client reading Msg from this route gets that longer text.
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = "insert into modifyStructureHistory (ProcedureName,Status, ddate, msg ,form_id)  values ('sp_DivisionInsert', 0, getdate(), '" + msg + "',281 ) " }));

            }
        }

        /// <summary>
        /// Runs only the ServiceGroupSetup group: seven calls, with ConsultantGet right after
        /// DropProc and GroupwiseServiceExport last.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/ServiceMasterSetup/ServiceGroupSetup")]
        public IHttpActionResult ServiceGroupSetup()
        {
            try
            {
                ServiceGroupSetupModify ServiceGroupSetup = new ServiceGroupSetupModify();
                ServiceGroupSetup.DropProc();
                ServiceGroupSetup.ConsultantGet();
                ServiceGroupSetup.ServGroupInsert();
                ServiceGroupSetup.ServGroupUpdate();
                ServiceGroupSetup.ServGroupSelect();
                ServiceGroupSetup.ServGroupReport();
                ServiceGroupSetup.GroupwiseServiceExport();
                return Ok();
            }
            catch (Exception ex)
            {
                // Same handling as the All route: the message alone, returned with status 500.
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }


        #region ServicePanelSetup

        /// <summary>
        /// Runs only the ServicePanelSetup group: 28 calls, in the same order as the All route. It
        /// is the longest single sequence here, so a failure in the last call, ServiceRateByGrpid,
        /// comes after 27 calls have already run.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/ServiceMasterSetup/ServicePanelSetup")]
        public IHttpActionResult ServicePanelSetup()
        {
            try
            {
                ServicePanelSetupModify ServicePanelSetup = new ServicePanelSetupModify();
                ServicePanelSetup.DropProc();
                // AlterUserlist and OrganizServiceRateCreate come right after DropProc and ahead
                // of every Get, Insert and Update call of the group.
                ServicePanelSetup.AlterUserlist();
                ServicePanelSetup.OrganizServiceRateCreate();
                ServicePanelSetup.ServicePanelGet();
                ServicePanelSetup.ServicePanelInsert();
                ServicePanelSetup.RefererGet();
                ServicePanelSetup.SbCodeGet();
                ServicePanelSetup.UserGet();
                ServicePanelSetup.ServicePanelUpdate();
                ServicePanelSetup.PanelGet();
                ServicePanelSetup.ServiceInclusionSelect();
                ServicePanelSetup.ServiceInclusionInsert();
                ServicePanelSetup.ServiceSelect();
                ServicePanelSetup.ServidGet();
                ServicePanelSetup.ServiceInclusionReport();
                ServicePanelSetup.ServiceInclusionDelete();
                ServicePanelSetup.AcCodeGet();
                ServicePanelSetup.ServnameReport();
                ServicePanelSetup.ServicePanelSetupReport();
                // UserlistToCmplistInsert runs before UserCmpListGet and UserCmpListDeleteBySn,
                // and all three run after ServicePanelSetupReport.
                ServicePanelSetup.UserlistToCmplistInsert();
                ServicePanelSetup.UserCmpListGet();
                ServicePanelSetup.UserCmpListDeleteBySn();
                ServicePanelSetup.ServicesSelect();
                ServicePanelSetup.ServicesSelectByOrgid();
                // Insert runs before Update for the organization service rate. The two rate
                // lookups, OrganizRateByServid and ServiceRateByGrpid, close the sequence.
                ServicePanelSetup.OrganizServiceRateInsert();
                ServicePanelSetup.OrganizServiceRateUpdate();
                ServicePanelSetup.OrganizRateByServid();
                ServicePanelSetup.ServiceRateByGrpid();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region ServiceInclusionCheck

        /// <summary>
        /// Runs only the ServiceInclusionCheck group: DropProc, two Get calls, then Add and Remove.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/ServiceMasterSetup/ServiceInclusionCheck")]
        public IHttpActionResult ServiceInclusionCheck()
        {
            try
            {
                ServiceInclusionCheckModify ServiceInclusionCheck = new ServiceInclusionCheckModify();
                ServiceInclusionCheck.DropProc();
                ServiceInclusionCheck.ServiceGet();
                ServiceInclusionCheck.ServiceInclusionGet();
                ServiceInclusionCheck.ServiceInclusionAdd();
                ServiceInclusionCheck.ServiceInclusionRemove();

                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region AddServicesinPanelPackage

        /// <summary>
        /// Runs only the AddServicesinPanelPackage group: nine calls, ending with
        /// ServicePanelReport after the add, edit and delete methods.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/ServiceMasterSetup/AddServicesinPanelPackage")]
        public IHttpActionResult AddServicesinPanelPackage()
        {
            try
            {
                AddServicesinPanelPackageModify AddServicesinPanelPackage = new AddServicesinPanelPackageModify();
                AddServicesinPanelPackage.DropProc();
                AddServicesinPanelPackage.PanelSelect();
                AddServicesinPanelPackage.PanelDetailGet();
                AddServicesinPanelPackage.GetSum();
                AddServicesinPanelPackage.ServiceSelect();
                AddServicesinPanelPackage.ServicePanelAdd();
                AddServicesinPanelPackage.ServicePanelEdit();
                AddServicesinPanelPackage.ServicePanelDelete();
                AddServicesinPanelPackage.ServicePanelReport();

                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region SchemeDiscountCatalogue

        /// <summary>
        /// Runs only the SchemeDiscountCatalogue group: eleven calls. The discount-level methods
        /// come first, then DbClickServiceGet, then the DiscountPlanDetail methods.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/ServiceMasterSetup/SchemeDiscountCatalogue")]
        public IHttpActionResult SchemeDiscountCatalogue()
        {
            try
            {
                SchemeDiscountCatalogueModify SchemeDiscountCatalogue = new SchemeDiscountCatalogueModify();
                SchemeDiscountCatalogue.DropProc();
                SchemeDiscountCatalogue.DiscountSelect();
                SchemeDiscountCatalogue.DiscountAdd();
                SchemeDiscountCatalogue.DiscountUpdate();
                SchemeDiscountCatalogue.DiscountReport();
                SchemeDiscountCatalogue.DbClickServiceGet();
                SchemeDiscountCatalogue.DiscountPlanDetailGet();
                SchemeDiscountCatalogue.DiscountPlanDetailAdd();
                SchemeDiscountCatalogue.DiscountPlanDetailUpdate();
                SchemeDiscountCatalogue.DiscountPlanDetailDelete();
                SchemeDiscountCatalogue.DiscountPlanDetailReport();

                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region SpecialitySetup

        /// <summary>
        /// Runs only the SpecialitySetup group. It is the first of three routes under the
        /// ConsultantRefererPaySetup path segment.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/ConsultantRefererPaySetup/SpecialitySetup")]
        public IHttpActionResult SpecialitySetup()
        {
            try
            {
                SpecialitySetupModify SpecialitySetup = new SpecialitySetupModify();
                SpecialitySetup.DropProc();
                // SpecialityAlter runs before SpecialityGet, Insert and Update, in this route and
                // in the All route alike.
                SpecialitySetup.SpecialityAlter();
                SpecialitySetup.SpecialityGet();
                SpecialitySetup.SpecialityInsert();
                SpecialitySetup.SpecialityUpdate();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region ReferrerConsultantSetup

        /// <summary>
        /// Runs only the ReferrerConsultantSetup group: nine calls, with AmbulanceExport last,
        /// after the account, salesman and speciality lookups.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/ConsultantRefererPaySetup/ReferrerConsultantSetup")]
        public IHttpActionResult ReferrerConsultantSetup()
        {
            try
            {
                ReferrerConsultantSetupModify ReferrerConsultantSetup = new ReferrerConsultantSetupModify();
                ReferrerConsultantSetup.DropProc();
                ReferrerConsultantSetup.ReferrerGet();
                ReferrerConsultantSetup.ReferrerInsert();
                ReferrerConsultantSetup.ReferrerFormClick();
                ReferrerConsultantSetup.ReferrerUpdate();
                ReferrerConsultantSetup.AcCodeGet();
                ReferrerConsultantSetup.SalesmanGet();
                ReferrerConsultantSetup.SpecialitySelect();
                ReferrerConsultantSetup.AmbulanceExport();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region ConsultantClassSetup

        /// <summary>
        /// Runs only the ConsultantClassSetup group: DropProc, then Get, Insert and Update.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/ConsultantRefererPaySetup/ConsultantClassSetup")]
        public IHttpActionResult ConsultantClassSetup()
        {
            try
            {
                ConsultantClassSetupModify ConsultantClassSetup = new ConsultantClassSetupModify();
                ConsultantClassSetup.DropProc();
                ConsultantClassSetup.ConsultantClassGet();
                ConsultantClassSetup.ConsultantClassInsert();
                ConsultantClassSetup.ConsultantClassUpdate();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region MemberOrganization

        /// <summary>
        /// Runs only the MemberOrganization group. It is the first of three routes under the
        /// OrganizationMemberMaster path segment.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/OrganizationMemberMaster/MemberOrganization")]
        public IHttpActionResult MemberOrganization()
        {
            try
            {
                MemberOrganizationModify MemberOrganization = new MemberOrganizationModify();
                MemberOrganization.DropProc();
                MemberOrganization.OrgGet();
                MemberOrganization.OrgInsert();
                MemberOrganization.OrgUpdate();
                MemberOrganization.MemberOrgSelect();
                MemberOrganization.MemberOrgReport();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region OrganizationDepartmentSetup

        /// <summary>
        /// Runs only the OrganizationDepartmentSetup group: seven calls, with the two report
        /// methods last.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/OrganizationMemberMaster/OrganizationDepartmentSetup")]
        public IHttpActionResult OrganizationDepartmentSetup()
        {
            try
            {
                OrganizationDepartmentSetupModify OrganizationDepartmentSetup = new OrganizationDepartmentSetupModify();
                OrganizationDepartmentSetup.DropProc();
                OrganizationDepartmentSetup.OrgDeptGet();
                OrganizationDepartmentSetup.DeptInsert();
                OrganizationDepartmentSetup.DeptUpdate();
                OrganizationDepartmentSetup.DeptSelectByDptid();
                OrganizationDepartmentSetup.OrgDeptReport();
                OrganizationDepartmentSetup.OrgDeptDbClickReport();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion 

        #region MemberSetup

        /// <summary>
        /// Runs only the MemberSetup group: 14 calls. As in the All route, the six Alter and Create
        /// methods run before MemberInsert.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/OrganizationMemberMaster/MemberSetup")]
        public IHttpActionResult MemberSetup()
        {
            try
            {
                MemberSetupModify MemberSetup = new MemberSetupModify();
                MemberSetup.DropProc();
                MemberSetup.AlterMember();
                MemberSetup.MemberAlter();
                MemberSetup.AlterMemberContact();
                MemberSetup.CountryCreate();
                MemberSetup.ProvinceCreate();
                MemberSetup.AlterDistrict();
                MemberSetup.MemberInsert();
                MemberSetup.MemberUpdate();
                MemberSetup.MemberGetByPagination();
                MemberSetup.MemberGet();
                MemberSetup.Dbclickreport();
                MemberSetup.SubMemberList();
                MemberSetup.Report();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region PatientInfoOutPatient

        /// <summary>
        /// Runs only the PatientInfoOutPatient group. It is the first of four routes under the
        /// PatientInformationEdit path segment.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/PatientInformationEdit/PatientInfoOutPatient")]
        public IHttpActionResult PatientInfoOutPatient()
        {
            try
            {
                PatientInfoOutPatientModify PatientInfoOutPatient = new PatientInfoOutPatientModify();
                PatientInfoOutPatient.DropProc();
                PatientInfoOutPatient.PatientHistoryGet();
                PatientInfoOutPatient.OutPatientReport();
                PatientInfoOutPatient.OutPatientReportDateRange();
                PatientInfoOutPatient.DiscountMemberList();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region PatientInfoInPatient

        /// <summary>
        /// Runs only the PatientInfoInPatient group: seven calls, in the same order as the All
        /// route.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/PatientInformationEdit/PatientInfoInPatient")]
        public IHttpActionResult PatientInfoInPatient()
        {
            try
            {
                PatientInfoInPatientModify PatientInfoInPatient = new PatientInfoInPatientModify();
                PatientInfoInPatient.DropProc();
                // Both Alter methods run before InpatientAmbulanceAdd and the edit and add methods
                // that follow.
                PatientInfoInPatient.AlterTableInpatient();
                PatientInfoInPatient.AlterInpatient();
                PatientInfoInPatient.InpatientAmbulanceAdd();
                PatientInfoInPatient.PatientEditInPatient();
                PatientInfoInPatient.InpatientAdd();
                PatientInfoInPatient.PatientEditInPatientUpdate();

                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region Ethinic

        /// <summary>
        /// Runs only the Ethinic group: DropProc, EthinicGet, then the combined
        /// EthinicInsertUpdate.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/PatientInformationEdit/Ethinic")]
        public IHttpActionResult Ethinic()
        {
            try
            {
                EthinicModify Ethinic = new EthinicModify();
                Ethinic.DropProc();
                Ethinic.EthinicGet();
                Ethinic.EthinicInsertUpdate();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region NagarVDCSetup

        /// <summary>
        /// Runs only the NagarVDCSetup group: six calls, with DistrictGet before
        /// NagarVdcInsertUpdate and ProvinceSelect last.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/PatientInformationEdit/NagarVDCSetup")]
        public IHttpActionResult NagarVDCSetup()
        {
            try
            {
                NagarVDCSetupModify NagarVDCSetup = new NagarVDCSetupModify();
                NagarVDCSetup.DropProc();
                NagarVDCSetup.NagarVdcGet();
                NagarVDCSetup.DistrictGet();
                NagarVDCSetup.NagarVdcInsertUpdate();
                NagarVDCSetup.NagarVdcDetailsSelect();
                NagarVDCSetup.ProvinceSelect();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region HospitalWardSetup

        /// <summary>
        /// Runs only the HospitalWardSetup group. It is the first of two routes under the
        /// WardBedNoSetup path segment.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/WardBedNoSetup/HospitalWardSetup")]
        public IHttpActionResult HospitalWardSetup()
        {
            try
            {
                HospitalWardSetupModify HospitalWardSetup = new HospitalWardSetupModify();
                HospitalWardSetup.DropProc();
                HospitalWardSetup.WardGet();
                HospitalWardSetup.WardInsert();
                HospitalWardSetup.WardUpdate();
                return Ok();
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion

        #region BedRackDefine

        /// <summary>
        /// Runs only the BedRackDefine group and is the last route in the controller: DropProc,
        /// then BedRackGet, BedRackInsert and BedRackUpdate.
        /// </summary>
        [HttpGet]
        [Route("api/ModifyStructure/Catalogue/WardBedNoSetup/BedRackDefine")]
        public IHttpActionResult BedRackDefine()
        {
            try
            {
                BedRackDefineModify BedRackDefine = new BedRackDefineModify();
                BedRackDefine.DropProc();
                BedRackDefine.BedRackGet();
                BedRackDefine.BedRackInsert();
                BedRackDefine.BedRackUpdate();
                return Ok();
            }
            catch (Exception ex)
            {
                // Same handling as the other per-screen routes: only the message, with status 500.
                string msg = ex.Message;
                return ResponseMessage(Request.CreateResponse(HttpStatusCode.InternalServerError, new { Status = false, Msg = msg }));
            }
        }

        #endregion




    }
}
